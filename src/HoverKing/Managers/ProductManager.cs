using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The product table: what purchases and rewards give.
    /// </summary>
    public class ProductManager : GameAssetsTable<ProductItem>
    {
        public override string GetJsonName()
        {
            return "Products.json";
        }

        public ProductItem FindProduct(int id)
        {
            return FindById(id);
        }
    }
}
