/*
 * Runs the store scene: three category buttons open a panel of products for diamonds, coins or
 * batteries, and a back button returns to the category list or leaves to the main menu. Startup
 * waits for localization to load and then for the in-app purchase controller to initialize, and
 * only after that adds the button listeners. The panel now on screen is kept in m_CurrentDomain,
 * which the back button reads to choose between its two actions. Products for a section are
 * filtered from the store market asset, sorted by Ordered and dealt out in turn to the boards
 * under that section's panel.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.Models;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.Scenes
{
	public class MarketRoomControl : SceneControl
	{
		[Header("Main Sections")]
		[SerializeField]
		private Button m_BackButton;

		[SerializeField]
		private Button m_Diamond;
		[SerializeField]
		private Button m_Coin;
		[SerializeField]
		private Button m_Battery;

		//@note Define Panels
		
		[Space]
		[Header("Panels")]
		[SerializeField]
		private GameObject panelMainCategories;
		[SerializeField]
		private GameObject panelDiamonds;
		[SerializeField]
		private GameObject panelCoins;
		[SerializeField]
		private GameObject panelBatteries;
		[SerializeField]
		private GameObject panelContents;

		/// <summary>
		/// Holds either panelMainCategories or panelContents; it stays null until the startup wait
		/// finishes.
		/// </summary>
		private GameObject m_CurrentDomain = null;

		[Header("Audio")]
		[SerializeField]
		private AudioClip m_AudioComfirm;

		[Space]
		[Header("Animations")]
		
		[SerializeField]
		private GameObject m_TopBar;
		[SerializeField]
		private GameObject m_BottomBar;

		protected override void DoStart()
		{
			DoAnimations();
			
			StartCoroutine(WaitForGameAssets());

			panelMainCategories.SetActive(true);
			
			panelDiamonds.SetActive(false);
			panelCoins.SetActive(false);
			panelBatteries.SetActive(false);
		}

		private void DoAnimations()
		{
			// Each category button grows from three quarters of its size to its set size over 0.6
			// seconds.
			iTween.ScaleFrom(m_Diamond.gameObject, new Vector3(0.75f, 0.75f, .75f), 0.6f);
			iTween.ScaleFrom(m_Coin.gameObject, new Vector3(0.75f, 0.75f, .75f), 0.6f);
			iTween.ScaleFrom(m_Battery.gameObject, new Vector3(0.75f, 0.75f, .75f), 0.6f);
		}
		private IEnumerator WaitForGameAssets()
		{
			// Polled once per physics step until localization reports loaded.
			while (false == GameAssetsManager.Instance.GetLocalize().IsLoaded)
				yield return new WaitForFixedUpdate();

			m_CurrentDomain = panelMainCategories;

			// IAP Event Handling
			yield return StartCoroutine(GameManager.Instance.IAPController.DoItInitalize());

			// Engage sub-sections
			InitalizeControl();
		}

		/// <summary>
		/// @brief
		///  - GameAssets Loaded by AssetBundle
		///  - StoreMarket
		/// </summary>
		/// 
		protected void InitalizeControl()
		{
			List<StorePurchaseItem> storePurchaseItems = GameAssetsManager.Instance.GetStoreMarket().Items;

			panelMainCategories.SetActive(true);
			panelContents.SetActive(false);

			m_BackButton.onClick.AddListener(OnClickedBackButton);
			m_Diamond.onClick.AddListener(() => { OnClickedMainCategories(EResourceKind.Diamond); });
			m_Coin.onClick.AddListener(() => { OnClickedMainCategories(EResourceKind.Coin); });
			m_Battery.onClick.AddListener(() => { OnClickedMainCategories(EResourceKind.Battery); });
		}

		/// <summary>
		/// The click is ignored when the base class's CanChanageSection returns false, and then no
		/// sound plays.
		/// </summary>
		private void OnClickedMainCategories(EResourceKind resourceKind)
		{
			if (false == CanChanageSection())
				return;

			// Click the audio.
			GameManager.Instance.PlayAudioEffect(m_AudioComfirm);

			DoItDrawStoreProducts(resourceKind);

			panelContents.SetActive(true);
			m_CurrentDomain = panelContents;
		}

		/// <summary>
		/// Hides the category list and shows just the one resource panel matching the kind; a kind
		/// with no case hides the list and shows no product panel.
		/// </summary>
		private void DoItDrawStoreProducts(EResourceKind resourceKind)
		{
			//@note : Hide Sections Selecting Panels
			panelMainCategories.SetActive(false);

			switch (resourceKind)
			{
				case EResourceKind.Diamond:
					panelDiamonds.SetActive(true);
					panelCoins?.SetActive(false);
					panelBatteries?.SetActive(false);

					DrawContents(EStoreSectionKind.Diamond, panelDiamonds.GetComponent <CanvasRenderer>());
					break;
				case EResourceKind.Coin:
					panelDiamonds.SetActive(false);
					panelCoins?.SetActive(true);
					panelBatteries?.SetActive(false);

					DrawContents(EStoreSectionKind.Coin, panelCoins.GetComponent<CanvasRenderer>());
					break;
				case EResourceKind.Battery:
					panelDiamonds.SetActive(false);
					panelCoins?.SetActive(false);
					panelBatteries?.SetActive(true);

					DrawContents(EStoreSectionKind.Battery, panelBatteries.GetComponent<CanvasRenderer>());
					break;
			}
		}

		private void DrawContents(EStoreSectionKind resource, CanvasRenderer renderer)
		{
			//@note : boards of the section
			StorePurchaseBoard[] storePurchaseBoards = renderer.GetComponentsInChildren<StorePurchaseBoard>();
			
			//@brief Purchased this item
			List<StorePurchaseItem> storePurchaseItems = GameAssetsManager.Instance.GetStoreMarket().Items;
			List<StorePurchaseItem> currentItems = new List<StorePurchaseItem>();
			foreach (StorePurchaseItem item in storePurchaseItems)
			{
				if(item.StoreSection == resource)
					currentItems.Add(item);
			}
			
			//Sorted By Ascending
			currentItems = currentItems.OrderBy(k => k.Ordered).ToList();

			// Each board's Calculate returns how many items it took from the front of the list,
			// and those are removed so the next board starts after them. Example: seven coin items
			// with boards taking 4 then 3 leave the list empty. A return larger than the items
			// left makes RemoveRange throw.
			for (int i = 0; i < storePurchaseBoards.Length; ++i)
			{
				// Calculate a list and content.
				int calculated = storePurchaseBoards[i].Calculate(currentItems);

				// Remove Calculated elements
				currentItems.RemoveRange(0, calculated);
			}
		}

		private void OnClickedBackButton()
		{
			// Back to the main room.
			if (m_CurrentDomain == panelMainCategories)
			{
				GameManager.Instance.OnClickedGotoMainMenu();
			}
			else
			{
				// The individual resource panels are left active; the next category click sets
				// them again.
				panelContents.SetActive(false);

				m_CurrentDomain = panelMainCategories;
				panelMainCategories.SetActive(true);
			}
			
		}
	}
}
