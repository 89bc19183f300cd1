using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.Models;

namespace GalroVan.HoverKing
{
    /// <summary>
    /// Checks a wallet against prices before a request goes to the server.
    /// </summary>
    public static class PurchaseVerify
    {
        /// <summary>
        /// True when the wallet holds the diamonds or coins the payment costs. A store payment,
        /// paid with real money, or a payment of no kind is never covered by the wallet.
        /// </summary>
        public static bool HasWallet(Wallet wallet, PaymentItem payment)
        {
            return null != payment && Convert(payment.PaymentKind) != EResourceKind.Default && 0 >= InsufficientCost(wallet, payment);
        }

        /// <summary>
        /// False for an unknown payment id.
        /// </summary>
        public static bool HasWallet(Wallet wallet, int paymentId)
        {
            return HasWallet(wallet, GameAssetsManager.Instance.GetPayments().FindPayment(paymentId));
        }

        /// <summary>
        /// True when the wallet holds the coins and batteries of the league's entrance fee.
        /// </summary>
        public static bool HasWallet(Wallet wallet, RaceLeagueItem raceLeague)
        {
            return wallet.Coin >= raceLeague.EntranceCoin && wallet.Battery >= raceLeague.EntranceBattery;
        }

        /// <summary>
        /// How many more diamonds or coins the payment needs than the wallet holds; zero or less
        /// when it is covered.
        /// </summary>
        public static int InsufficientCost(Wallet wallet, PaymentItem payment)
        {
            switch (payment.PaymentKind)
            {
                case ePaymentKind.PaymentDiamond:
                    return payment.PaymentCost - wallet.Diamond;
                case ePaymentKind.PaymentCoin:
                    return payment.PaymentCost - wallet.Coin;
                default:
                    return payment.PaymentCost;
            }
        }

        /// <summary>
        /// The wallet resource a payment is made in; Default for store payments.
        /// </summary>
        public static EResourceKind Convert(ePaymentKind paymentKind)
        {
            switch (paymentKind)
            {
                case ePaymentKind.PaymentDiamond:
                    return EResourceKind.Diamond;
                case ePaymentKind.PaymentCoin:
                    return EResourceKind.Coin;
                default:
                    return EResourceKind.Default;
            }
        }
    }
}
