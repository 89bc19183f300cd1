/*
 * Holds a queue of content pages for a message box and steps through them. Pages are added hidden,
 * and Complated shows the first one. Each Next call waits m_AnimationTime in fixed steps, hides
 * the front page, shows the second, removes the front page from the list and then fires the
 * caller's callback. The nested argument classes carry what a page needs, and
 * MakeRewardContentArgements builds resource pages from reward amounts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils;

namespace GalroVan.HoverKing.UserInterfaces
{
	public class ContentManager : MonoBehaviour
	{
		#region -- Variables ---------------------------
		[SerializeField] private float m_AnimationTime = 0.2f;

		/// <summary>
		/// Index 0 is the page on screen; index 1 is the one the next Next call shows.
		/// </summary>
		List<AbstractContent> m_Contents = new List<AbstractContent>();
		#endregion

		/// <summary>
		/// Overwritten by every Next call, even one that returns false, and invoked after a page
		/// switch.
		/// </summary>
		AbstractContent.OnDoItComplatedAnimated m_OnDoItComplatedAnimated = null;

		#region - Functions - from Unity -----------------
		private void Start()
		{
			Debug.Log("Start ContentManager.");
		}
		#endregion

		public interface IContentArgment
		{
		}

		internal class TextContentArgment : IContentArgment
		{
			public string Content = string.Empty;
		}

		internal class ResourceWithTextContentArgment : IContentArgment
		{
			public string Content = string.Empty;

			public string SpriteAtlasName = string.Empty;
			public string SpriteName = string.Empty;
		}

		internal class ResourceContentArgment : IContentArgment
		{
			public int ResourceCount = 0;

			public string SpriteAtlasName = string.Empty;
			public string SpriteName = string.Empty;
		}

		/// <summary>
		/// Adds one ResourceContentArgment per positive amount, in diamond, coin, battery order,
		/// and skips zero or negative amounts. So (0, 50, 3) yields a coin page and then a battery
		/// page.
		/// </summary>
		public static List<IContentArgment> MakeRewardContentArgements(int diamond, int coin, int battery)
		{
			var container = new List<IContentArgment>();
			if (0 < diamond)
			{
				var dia = GameAssetsManager.Instance.GetResource().FindItem(EResourceKind.Diamond);
				if (null == dia) Debug.LogError("ContentManager, Resource is not found. Diamond");
				
				var content = new ContentManager.ResourceContentArgment
				{
					SpriteAtlasName = ResourceLoader.GetFilesWithoutExtension(dia.SpriteAtlasName),
					SpriteName = ResourceLoader.GetFilesWithoutExtension(dia.SpriteName),
					ResourceCount = diamond,
				};
				container.Add(content);
			}

			if (0 < coin)
			{
				var coinItem = GameAssetsManager.Instance.GetResource().FindItem(EResourceKind.Coin);
				if (null == coinItem) Debug.LogError("ContentManager, Resource is not found. Coin");
				var content = new ContentManager.ResourceContentArgment
				{
					SpriteAtlasName = ResourceLoader.GetFilesWithoutExtension(coinItem.SpriteAtlasName),
					SpriteName = ResourceLoader.GetFilesWithoutExtension(coinItem.SpriteName),
					ResourceCount = coin,
				};
				container.Add(content);
			}

			if (0 < battery)
			{
				var batteryItem = GameAssetsManager.Instance.GetResource().FindItem(EResourceKind.Battery);
				if (null == batteryItem) Debug.LogError("ContentManager, Resource is not found. Battery");
				var content = new ContentManager.ResourceContentArgment
				{
					SpriteAtlasName = ResourceLoader.GetFilesWithoutExtension(batteryItem.SpriteAtlasName),
					SpriteName = ResourceLoader.GetFilesWithoutExtension(batteryItem.SpriteName),
					ResourceCount = battery,
				};
				container.Add(content);
			}

			return container;
		}
		
        public void Add(AbstractContent content)
		{
			// Pages stay hidden until Complated shows the front one or a page switch reaches them.
			content.gameObject.SetActive(false);
			m_Contents.Add(content);
		}
		public void Complated()
		{
			AbstractContent content = m_Contents.FirstOrDefault();
			content.gameObject.SetActive(true);
		}

		public bool Next(AbstractContent.OnDoItComplatedAnimated onDoItComplatedAnimated)
		{
			m_OnDoItComplatedAnimated = onDoItComplatedAnimated;
			// With fewer than two pages there is nothing to switch to, so false tells the caller
			// the box is on its last page.
			if (m_Contents.Count < 2)
			{
				return false;
			}

			AbstractContent currentContent = m_Contents[0];
			AbstractContent nextContent = m_Contents[1];

			StartCoroutine(DoItAnimation(currentContent, nextContent));

			return true;
		}

		IEnumerator DoItAnimation(AbstractContent current, AbstractContent next)
		{

			float time = 0.0f;
			// Counts fixed time steps: with the default 0.2 s and a 0.02 s fixed step, the switch
			// happens after 10 physics steps.
			while (time < m_AnimationTime)
			{
				time += Time.fixedDeltaTime;
				yield return new WaitForFixedUpdate();
			}

			current.gameObject.SetActive(false);
			next.gameObject.SetActive(true);

			// Removing the front page makes the shown page index 0 again for the next call.
			OnDoItComplated(current);
		}

		void OnDoItComplated(AbstractContent complatedContent)
		{
			m_Contents.Remove(complatedContent);
			Destroy(complatedContent);

			if (null != m_OnDoItComplatedAnimated)
				m_OnDoItComplatedAnimated();
		}
	}
}
