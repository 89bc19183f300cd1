/*
 * UI cell for one consumable item. Initalize stores the item and a click callback, then shows the
 * item's sprite, id, name and category. It also wires the button so that a click passes the item
 * to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using GalroVan.Models;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils;

namespace GalroVan.HoverKing.Developments
{
	public class ItemContentControl : MonoBehaviour
	{
		[SerializeField]
		Button itembtn;
		[SerializeField]
		Image itemContentImage;
		[SerializeField]
		Text itemNameText;
		[SerializeField]
		Text itemCategoryText;
		bool bCanUse;

		ConsumeItemItem item;

		public delegate void OnDoItClickedItemContentControl(ConsumeItemItem itemContentControl);

		private OnDoItClickedItemContentControl onDoItClickedItemContentControl;

		public ConsumeItemItem Item { get => item; }

		public void Initalize(ConsumeItemItem item, OnDoItClickedItemContentControl onDoItClickedItemContentControl, bool bCanUse)
		{
			this.SetCanUse(bCanUse);

			this.item = item;
			this.onDoItClickedItemContentControl = onDoItClickedItemContentControl;

			itemContentImage.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(item);
			// Shows the ID in brackets on the first line and the name on the second.
			itemNameText.text = string.Format("[{0}]\n{1}", item.ID, item.Name);
			itemCategoryText.text = string.Format("{0}", item.Category);

			if (this.itembtn == null)
			{
				return;
			}

			// Each call to Initalize adds another listener, so initializing the same cell twice
			// makes one click invoke the callback twice.
			this.itembtn.onClick.AddListener(this.OnClicked);
		}

		public void SetCanUse(bool bCanUse)
		{
			this.bCanUse = bCanUse;

			this.itembtn.interactable = bCanUse;
		}

		void OnClicked()
		{
			// Without a callback, clicks are ignored.
			if (this.onDoItClickedItemContentControl == null)
			{
				return;
			}

			onDoItClickedItemContentControl(this.item);
		}
	}
}
