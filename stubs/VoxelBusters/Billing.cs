// Stand-in for the VoxelBusters native billing plug-in, written for this project. It answers unpaid:
// products come back for every SKU asked, a purchase ends in a failed transaction with an error, nothing
// is ever purchased and restore returns none. Only a test's own call to TestAnswersPaid may make it
// answer paid.
using System.Collections.Generic;
using System.Linq;

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionState
    {
        PURCHASED,
        FAILED
    }

    public enum eBillingTransactionVerificationState
    {
        NOT_CHECKED,
        SUCCESS,
        FAILED
    }

    public class BillingProduct
    {
        public BillingProduct(string productIdentifier)
        {
            ProductIdentifier = productIdentifier;
        }

        public string ProductIdentifier { get; private set; }

        public override string ToString()
        {
            return "BillingProduct " + ProductIdentifier;
        }
    }

    public class BillingTransaction
    {
        public string ProductIdentifier { get; set; }
        public string TransactionIdentifier { get; set; }
        public eBillingTransactionState TransactionState { get; set; }
        public eBillingTransactionVerificationState VerificationState { get; set; }
        public string Error { get; set; }

        /// <summary>
        /// The game's own check of a receipt: the transaction is reported again with the given state.
        /// </summary>
        public void OnCustomVerificationFinished(eBillingTransactionVerificationState state)
        {
            VerificationState = state;
            Billing.RaisePurchaseFinished(this);
        }

        public override string ToString()
        {
            return "BillingTransaction " + ProductIdentifier + " " + TransactionState + " " + Error;
        }
    }

    public class Billing
    {
        public const string UnpaidError = "Purchases are not available on this device.";

        public delegate void RequestForBillingProductsCompletion(BillingProduct[] products, string error);

        public delegate void BuyProductCompletion(BillingTransaction transaction);

        public delegate void RestorePurchasesCompletion(BillingTransaction[] transactions, string error);

        public static event RequestForBillingProductsCompletion DidFinishRequestForBillingProductsEvent;

        public static event BuyProductCompletion DidFinishProductPurchaseEvent;

        public static event RestorePurchasesCompletion DidFinishRestoringPurchasesEvent;

        private readonly List<string> _purchased = new List<string>();
        private bool _answersPaid;
        private int _transactionsCount;

        /// <summary>
        /// For tests only: makes purchases succeed from now on. Nothing else sets it.
        /// </summary>
        public void TestAnswersPaid(bool paid)
        {
            _answersPaid = paid;
            if (!paid)
            {
                _purchased.Clear();
            }
        }

        public bool IsAvailable()
        {
            return true;
        }

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            var answer = products.Select(product => new BillingProduct(product.ProductIdentifier)).ToArray();
            if (DidFinishRequestForBillingProductsEvent != null)
            {
                DidFinishRequestForBillingProductsEvent(answer, null);
            }
        }

        public bool IsProductPurchased(BillingProduct product)
        {
            return _purchased.Contains(product.ProductIdentifier);
        }

        public void BuyProduct(BillingProduct product)
        {
            var transaction = new BillingTransaction
            {
                ProductIdentifier = product.ProductIdentifier,
                TransactionIdentifier = "transaction_" + ++_transactionsCount,
                TransactionState = _answersPaid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
                VerificationState = eBillingTransactionVerificationState.SUCCESS,
                Error = _answersPaid ? null : UnpaidError
            };
            if (_answersPaid)
            {
                _purchased.Add(product.ProductIdentifier);
            }
            RaisePurchaseFinished(transaction);
        }

        public void RestorePurchases()
        {
            var transactions = _purchased.Select(productIdentifier => new BillingTransaction
            {
                ProductIdentifier = productIdentifier,
                TransactionIdentifier = "restored_" + productIdentifier,
                TransactionState = eBillingTransactionState.PURCHASED,
                VerificationState = eBillingTransactionVerificationState.SUCCESS
            }).ToArray();
            if (DidFinishRestoringPurchasesEvent != null)
            {
                DidFinishRestoringPurchasesEvent(transactions, null);
            }
        }

        internal static void RaisePurchaseFinished(BillingTransaction transaction)
        {
            if (DidFinishProductPurchaseEvent != null)
            {
                DidFinishProductPurchaseEvent(transaction);
            }
        }
    }

    public static class NPBinding
    {
        private static readonly Billing BillingInstance = new Billing();

        public static Billing Billing
        {
            get { return BillingInstance; }
        }
    }

    /// <summary>
    /// The plug-in's project settings; the host fills in the product list.
    /// </summary>
    public static class NPSettings
    {
        public static readonly BillingSettings Billing = new BillingSettings();

        public class BillingSettings
        {
            public BillingProduct[] Products = new BillingProduct[0];
        }
    }
}

namespace VoxelBusters.NativePlugins.Demo
{
    /// <summary>
    /// Base of the plug-in's bundled demo scripts; the game keeps one of them, which is never used.
    /// </summary>
    public class NPDisabledFeatureDemo : UnityEngine.MonoBehaviour
    {
    }
}

namespace VoxelBusters.NativePlugins
{
    public class AddressBookContact
    {
    }
}

namespace VoxelBusters.Utility
{
    public class GUIScrollView
    {
    }
}
