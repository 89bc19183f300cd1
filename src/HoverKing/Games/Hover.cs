/*
 * Builds and shows a hover's visual parts. HoverParts maps each EquipKind to slots on the model.
 * DrawPart looks up a part and toggles that kind's slots. It then destroys objects made earlier
 * for that kind, or for its whole equip group, and loads the part's asset bundle. It either swaps
 * the first material on each slot's renderer or instantiates a prefab under each slot, recording
 * the copies in m_CreatedParts. Booster and starter effects are hidden in Start and toggled by
 * their methods. Asset loads finish through callbacks, so parts can appear after DrawPart returns.
 */
using Firebase.Auth;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils.MessageParser;
using GalroVan.Models;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GalroVan.HoverKing.Games
{
	public class Hover : MonoBehaviour {

		/// <summary>
		/// Set from the gamer's current hover id in SetHover.
		/// </summary>
		private int m_HoverId;

		//-------------------------------------------------------------------------------
		// Hover Parts
		//-------------------------------------------------------------------------------
		[Header("Parts")]
		[SerializeField]
		private HoverPart[] HoverParts;

		//-------------------------------------------------------------------------------
		// Hover Tires Rims
		//-------------------------------------------------------------------------------
		[Header("Rim Models")]
		[SerializeField]
		public GameObject RimFL;
		
		[SerializeField]
		public GameObject RimFR;
		
		[SerializeField]
		public GameObject RimRL;
		
		[SerializeField]
		public GameObject RimRR;

		//-------------------------------------------------------------------------------
		// Hover BoosterAndStarter 
		//-------------------------------------------------------------------------------
		[Header("Booster and Starter")]
		[SerializeField]
		protected GameObject m_Booster;
		[SerializeField]
		protected GameObject m_Starter;

		/// <summary>
		/// Holds the created objects per EquipKind, one per equip location; RemovePart destroys and
		/// clears entries before new ones are added.
		/// </summary>
		private Dictionary<EquipKind, List<GameObject>> m_CreatedParts = new Dictionary<EquipKind, List<GameObject>>();

		public void Start ()
		{
			if (null != m_Booster)
				m_Booster.SetActive(false);

			if (null != m_Starter)
				m_Starter.SetActive(false);
		}

		public void BoosterStart ()
		{
			// The active check makes repeat calls do nothing, so the start is logged once.
			if (null != m_Booster && !m_Booster.activeInHierarchy)
			{
				m_Booster.SetActive(true);
				Debug.Log("Hover, Booster Started.");
			}
		}

		
		public void BoosterEnd ()
		{
			if (null != m_Booster && m_Booster.activeInHierarchy)
			{
				m_Booster.SetActive(false);
				Debug.Log("Hover, Booster End.");
			}
		}
		
		public void StarterStart ()
		{
			if (null != m_Starter && !m_Starter.activeInHierarchy)
			{
				m_Starter.SetActive(true);
				// The active guard keeps a second close coroutine from starting while the starter
				// shows.
				StartCoroutine(OnDoItCloseStarter());
			}
		}

		private IEnumerator OnDoItCloseStarter ()
		{
			// Shown through the race's countdown, which RaceStart's callers start with it: four
			// one-second steps.
			float seconds = 4.0f;
			while (0.0f < seconds)
			{
				// Unscaled time, so a changed timeScale does not stretch how long the starter
				// shows.
				seconds -= Time.unscaledDeltaTime;
				yield return null;
			}

			StarterEnd();
		}
		
		public void StarterEnd ()
		{
			if (null != m_Starter && m_Starter.activeInHierarchy)
			{
				m_Starter.SetActive(false);
			}
		}


		public void Draw (EquipList equipList)
		{
			// Parts are drawn in list order, so a later part of the same kind replaces the objects
			// of an earlier one through RemovePart.
			foreach (int partId in equipList.PartIds)
			{
				DrawPart(partId, true);
			}
		}

		public void SetHover (OwnerGamer gamer)
		{
			m_HoverId = gamer.CurrentHoverId;

			foreach (HoverPart part in HoverParts)
			{
				// BodyColor slots are left in their current state here, as they are in DrawPart.
				if (part.EquipKind == EquipKind.BodyColor)
					continue;
				
				if (null == part.EquipLocations)
					continue;

				foreach (GameObject location in part.EquipLocations)
				{
					location.SetActive(false);
				}
			}
		}

		public List<GameObject> FindPart (EquipKind equipKind)
		{
			foreach (HoverPart hoverPart in this.HoverParts)
			{
				if (equipKind == hoverPart.EquipKind)
				{
					// Returns a copy of the first matching kind's slots, or null when no kind
					// matches.
					return hoverPart.EquipLocations.ToList();
				}
			}

			return null;
		}

		public void DrawPart (int partId, bool bDraw)
		{
			PartItem part = GameAssetsManager.Instance.GetParts().FindPart(partId);
			if (null == part)
			{
				Debug.LogError(string.Format("hover, Part is not found. Part Id : {0}", partId));
				return;
			}

			HoverPart equipPart = new HoverPart();

			foreach (HoverPart hoverPart in HoverParts)
			{
				if (hoverPart.EquipKind != part.Equip)
					continue;

				// BodyColor slots keep their active state; only their material can change below.
				if (part.Equip != EquipKind.BodyColor && null != hoverPart.EquipLocations)
				{
					foreach (GameObject location in hoverPart.EquipLocations)
						location.SetActive(bDraw);
				}

				// When no slot matches, equipPart stays the fresh instance and its EquipLocations
				// decides whether anything is created.
				equipPart = hoverPart;

				break;
			}

			//-------------------------------------------
			// 이전에 생성한 동일한 파츠를 삭제 한다.
			//-------------------------------------------
			RemovePart(part);

			//-------------------------------------------
			// 파츠를 생성 한다.
			//-------------------------------------------
			GameObject[] els = equipPart.EquipLocations;
			if (null != els && bDraw)
			{
				AssetbundleItem assetbundle = GameAssetsManager.Instance.GetAssetbundles().FindAssetbundle(part.AssetbundlesId);
				if (null == assetbundle)
				{
					Debug.LogError(string.Format("hover, Assetbundle is not found. Assetbundle Id : {0}", part.AssetbundlesId));
					return;
				}

				if (assetbundle.AssetbundleKind == Backends.Protocols.Games.eAssetBundleKind.AssetBundleMaterial)
				{
					for (int i = 0; i < els.Length; i++)
					{
						Renderer renderer = els[i].gameObject.GetComponent<Renderer>();
						// Only renderers that already have a material get the swap, and only their
						// first slot is replaced.
						if (0 < renderer.materials.Length)
						{
							GameAssetsManager.Instance.GameAssetBundle.LoadMaterial(assetbundle, (Material asset) => 
							{
								if (null == asset)
								{
									Debug.LogError(string.Format("Assetbundle is not found. Assetbundle Id : {0}", assetbundle.ID));
									return;
								}

								// renderer.materials returns a copy, so the array is edited and
								// then assigned back.
								Material[] materials = renderer.materials;
								materials[0] = asset;
								renderer.materials = materials;
							});
						}
					}					
				}
				else if (assetbundle.AssetbundleKind == Backends.Protocols.Games.eAssetBundleKind.AssetBundlePrefab)
				{
					// One load serves every slot: a copy is instantiated under each slot and
					// recorded by AddPart.
					GameAssetsManager.Instance.GameAssetBundle.LoadGameObject(assetbundle, (GameObject o) => 
					{
						if (null == o)
						{
							Debug.LogError(string.Format("Hover, Assetbundle is not created. AssetBundle : {0}", assetbundle));
							return;
						}

						for (int i = 0; i < els.Length; i++)
						{
							GameObject obj = UnityEngine.Object.Instantiate(o, els[i].transform);
							AddPart(part, obj);
						}
					});
				}
			}
		}

		private void RemovePart (PartItem partItem)
		{
			List<EquipKind> equipKinds = new List<EquipKind>();
			// A positive group clears every kind in that group; otherwise only the part's own kind
			// is cleared. An unknown group logs an error and clears nothing.
			if (0 < partItem.EquipGroupOrdered)
			{
				equipKinds = GameAssetsManager.Instance.GetParts().GetEquipOrdered(partItem.EquipGroupOrdered);
				if (null == equipKinds)
				{
					Debug.LogError(string.Format("Hover, Equip Ordered is not found. PartItem Id : {0}, Name : {1}, Ordered : {2}", partItem.ID, partItem.Name, partItem.EquipGroupOrdered));
					return;
				}
			}
			else
			{
				equipKinds.Add(partItem.Equip);
			}

			foreach (EquipKind kind in equipKinds)
			{
				if (true == m_CreatedParts.ContainsKey(kind))
				{
					foreach (GameObject obj in m_CreatedParts[kind])
					{
						if (null != obj)
						{
							Debug.Log(string.Format("Hover, Remove Part, HoverName : {0}", obj.name));
							GameObject.Destroy(obj);
						}
					}

					// The key is removed, so AddPart starts a fresh list for that kind.
					m_CreatedParts.Remove(kind);
				}
			}
		}

		/// <summary>
		/// Records every object per kind, so that RemovePart removes the instance at each location.
		/// </summary>
		private void AddPart(PartItem partItem, GameObject createdPartObject)
		{
			if (false == m_CreatedParts.ContainsKey(partItem.Equip))
			{
				m_CreatedParts[partItem.Equip] = new List<GameObject>();
			}
			Debug.Log(string.Format("Hover, Add Part, HoverName : {0}", createdPartObject.name));
			m_CreatedParts[partItem.Equip].Add(createdPartObject);
		}
	}
}
