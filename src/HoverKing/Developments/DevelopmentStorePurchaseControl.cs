/*
 * Development store scene that first waits for the game manager's in-app purchase controller to
 * initialize, then shows the diamond section. Each section button returns early if
 * CanChanageSection refuses; otherwise it activates one of the three panels and lays out that
 * section's store items. Items are filtered by section and sorted by Ordered. They are then dealt
 * to the panel's boards in hierarchy order, each board consuming from the front as many items as
 * its Calculate returns.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Scenes;
using GalroVan.Models;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace GalroVan.HoverKing.Developments
{
	public class DevelopmentStorePurchaseControl : SceneControl
	{
		[SerializeField] CanvasRenderer				m_Diamonds;
		[SerializeField] CanvasRenderer				m_Coins;
		[SerializeField] CanvasRenderer				m_Batteries;

		protected override bool IsDevelopmentScene()
		{
			return true;
		}

		public void OnClicked_Diamonds()
		{
			if (this.CanChanageSection() == false)
			{
				return;
			}

			this.m_Diamonds.gameObject.SetActive(true);
			this.m_Coins.gameObject.SetActive(false);
			this.m_Batteries.gameObject.SetActive(false);

			this.DrawContents(EStoreSectionKind.Diamond, this.m_Diamonds);
		}

		public void OnClicked_Coins()
		{
			if (this.CanChanageSection() == false)
			{
				return;
			}
			
			this.m_Diamonds.gameObject.SetActive(false);
			this.m_Coins.gameObject.SetActive(true);
			this.m_Batteries.gameObject.SetActive(false);

			this.DrawContents(EStoreSectionKind.Coin, this.m_Coins);
		}

		public void OnClicked_Batteries()
		{
			if (this.CanChanageSection() == false)
			{
				return;
			}
			
			this.m_Diamonds.gameObject.SetActive(false);
			this.m_Coins.gameObject.SetActive(false);
			this.m_Batteries.gameObject.SetActive(true);

			this.DrawContents(EStoreSectionKind.Battery, this.m_Batteries);
		}

		protected override void DoStart()
		{
			this.StartCoroutine(this.DoItWaitForIAPContol());
		}
		
		IEnumerator DoItWaitForIAPContol()
		{
			// Yielding on the started coroutine suspends this one until initialization finishes,
			// so the first section is drawn only afterwards.
			yield return this.StartCoroutine(GameManager.Instance.IAPController.DoItInitalize());
			
			this.SceneInitailize();
		}

		void SceneInitailize()
		{
			this.OnClicked_Diamonds();
		}

		void DrawContents(EStoreSectionKind resource, CanvasRenderer renderer)
		{
			StorePurchaseBoard[] purchaseBoards = renderer.GetComponentsInChildren<StorePurchaseBoard>();
			List<StorePurchaseItem> items = GameAssetsManager.Instance.GetStoreMarket().Items;
			List<StorePurchaseItem> sortItems = new List<StorePurchaseItem>();

			foreach (StorePurchaseItem item in items)
			{
				if (item.StoreSection == resource)
				{
					sortItems.Add(item);
				}
			}

			// OrderBy is stable, so items with equal Ordered keep their market order.
			sortItems = sortItems.OrderBy(k => k.Ordered).ToList();

			for (int i = 0; i < purchaseBoards.Length; ++i)
			{
				int picureItems = purchaseBoards[i].Calculate(sortItems);

				// Calculate must return no more than the items still in the list, or RemoveRange
				// throws. For example, with 7 items and boards taking 3 and 4, the second board
				// receives items 4 to 7.
				sortItems.RemoveRange(0, picureItems);
			}
		}
	}
}
