/*
 * Loads price rows from Payments.json for the garage catalogue and wallet checks.
 */
using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The payment (price) table.
    /// </summary>
    public class PaymentManager : GameAssetsTable<PaymentItem>
    {
        public override string GetJsonName()
        {
            return "Payments.json";
        }

        /// <summary>
        /// Null for an unknown id; callers then treat the payment as not payable.
        /// </summary>
        public PaymentItem FindPayment(int id)
        {
            return FindById(id);
        }
    }
}
