/*
 * Draws a menu with a product text field and a button that sends the entered product to
 * FB.Canvas.Pay as "purchaseitem" with quantity 1, passing the result to HandleResult.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            // Passed by ref so the user's edits are written back into payProduct.
            this.LabelAndTextField("Product: ", ref payProduct);

            if (Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10f);
        }

        private void CallFBPay()
        {
            FB.Canvas.Pay(
                this.payProduct,
                "purchaseitem",
                1,
                null,
                null,
                null,
                null,
                null,
                this.HandleResult);
        }
    }
}
