/*
 * Shows one product entry: the item's sprite from the sprite atlas and its count as text.
 */
namespace GalroVan.HoverKing
{
    using GalroVan.Models;
    using GalroVan.HoverKing.Utils;
    using UnityEngine.UI;
    using UnityEngine;

    public class ProductContentControl : MonoBehaviour
    {
        [SerializeField]
        Image imgResource;
        [SerializeField]
        Text txtResourceCount;

        public void Initalize(ProductItem productItem)
        {
            imgResource.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(productItem);
            // The custom format "#.##" prints no digits for zero, so a zero count shows as blank
            // text.
            txtResourceCount.text = productItem.ItemCount.ToString("#.##");
        }
    }
}
