/*
 * Example menu for starting a Facebook Canvas payment. GetGui shows a Product text field bound to
 * payProduct and a Call Pay button. Pressing the button runs CallFBPay, which requests the
 * purchaseitem action with a quantity of 1 and stores the raw result and the error text in
 * lastResponse.
 */
using Facebook.Unity;
using Facebook.Unity.Canvas;


using UnityEngine;
using UnityEngine.UI;

namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        private string payProduct;

        protected override void GetGui()
        {
            this.GroupButton(() =>
            {
                this.LabelAndTextField("Product", ref this.payProduct);
                if (this.Button("Call Pay"))
                {
                    this.CallFBPay();
                }
            });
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
                callback: delegate (IPayResult result)
                {
                    this.lastResponse = "Result: " + result.RawResult + "\nError: " + result.Error;
                }
            );
        }
    }
}
