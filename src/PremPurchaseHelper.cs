/*
 * Runs the in-app billing flow from one persistent object. A purchase or restore request first
 * loads the store's product list if none is cached, then resumes the original request from the
 * products callback. Callers pass a completion handler, kept in a shared field and called with an
 * error text, or null, when the store answers. Billing events reach this object while it is
 * enabled, and each bought or restored product is matched by SKU to a premium purchase and granted
 * through the purchase utilities.
 */
using System.Linq;
using Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Scene;
using net.branovia.developer.Utils;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class PremPurchaseHelper : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to wake; later copies destroy their own game object, and the first
    /// one survives scene loads.
    /// </summary>
    private static PremPurchaseHelper _instance;

    /// <summary>
    /// Null until a products request succeeds; both public operations check it to decide whether to
    /// load products first.
    /// </summary>
    private BillingProduct[] _loadedProducts;

    /// <summary>
    /// One field shared by every request: the handler of the latest purchase or restore receives
    /// all later billing callbacks.
    /// </summary>
    private OperationCompletedHandler _operationCompletedHandler;

    /// <summary>
    /// The purchase to resume once products load; null means the pending request was a restore.
    /// </summary>
    private PremPurchase _waitingPremPurchase;

    public static PremPurchaseHelper Instance { get { return _instance; } }

    private void Awake() {
        Debug.Log("[PurchaseController] Awake: ");
        if (_instance != null && _instance != this) {
            Destroy(this.gameObject);
        } else {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    private void OnEnable() {
        Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
        Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
    }

    private void OnDisable() {
        Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
    }

    private void LoadProducts(PremPurchase premPurchase) {
        // Shows the progress dialog that OnDidFinishProductsRequest hides; when billing is
        // unavailable no request is sent, though both callers already return early in that case.
        FindObjectOfType<SceneDialogs>().ShowProgress();

        _waitingPremPurchase = premPurchase;

        if (NPBinding.Billing.IsAvailable()) {
            Debug.Log("[PurchaseController] LoadProducts: c=" + NPSettings.Billing.Products.Length);
            NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
        }
    }

    /// <summary>
    /// Receives null on success, otherwise an error text from the store or from this class.
    /// </summary>
    public delegate void OperationCompletedHandler(string error);

    public void RestoreCompletedTransactions(OperationCompletedHandler completeHandler) {
        
        if (!NPBinding.Billing.IsAvailable()) {
            completeHandler.Invoke("Billing is not available.");
            return;
        }

        _operationCompletedHandler = completeHandler;

        // Without products, loads them with no waiting purchase; the products callback then calls
        // this method again, which now reaches RestorePurchases.
        if (_loadedProducts == null) {
            LoadProducts(null);
            return;
        }

        NPBinding.Billing.RestorePurchases();
    }

    public void MakePurchase(PremPurchase premPurchase, OperationCompletedHandler completeHandler) {
        Debug.Log("[PurchaseController] MakePurchase: " + premPurchase);

        if (!NPBinding.Billing.IsAvailable()) {
            completeHandler.Invoke("Billing is not available.");
            return;
        }

        _operationCompletedHandler = completeHandler;

        if (_loadedProducts == null) {
            LoadProducts(premPurchase);
            return;
        }

        // Compares the purchase's Sku with each store product identifier; no match throws instead
        // of reporting through the handler.
        var billingProduct = _loadedProducts.FirstOrDefault(tmpProduct => premPurchase.Sku.Equals(tmpProduct.ProductIdentifier));

        if (billingProduct == null) {
            throw new System.SystemException("No BillingProduct found for Purchase '" + premPurchase.PremPurchaseType + "'.");
        }

        Debug.Log("[PurchaseController] MakePurchase: " + billingProduct);
                
        // Only unowned products are bought; an owned one reports "Already purchased." at once,
        // with no store call.
        if (!NPBinding.Billing.IsProductPurchased(billingProduct)) {
            NPBinding.Billing.BuyProduct(billingProduct);
            return;
        }

        completeHandler.Invoke("Already purchased.");
    }

    private void OnDidFinishProductsRequest(BillingProduct[] regProducts, string error) {
        Debug.Log("[PurchaseController] OnDidFinishProductsRequest: succcess=" +
                  (error == null) + "; error='" + error + "'; count=" + (regProducts != null ? regProducts.Length : 0));

        FindObjectOfType<SceneDialogs>().HideProgress();

        // A failed load is reported to the handler and leaves _loadedProducts null, so the next
        // request tries loading again.
        if (error != null || regProducts == null) {
            if (_operationCompletedHandler != null) _operationCompletedHandler(error);
            return;
        }

        foreach (var product in regProducts) {
            Debug.Log("[PurchaseController] OnDidFinishProductsRequest product: " + product);
        }

        _loadedProducts = regProducts;

        // Resumes whichever request started the load, passing the handler it saved.
        if (_waitingPremPurchase == null) {
            RestoreCompletedTransactions(_operationCompletedHandler);
            return;
        }
        
        MakePurchase(_waitingPremPurchase, _operationCompletedHandler);
    }

    private void OnDidFinishTransaction(BillingTransaction transaction) {
        Debug.Log("[PurchaseController] OnDidFinishTransaction: " + transaction);
        
        if (transaction == null) {
            return;
        }

        // A transaction whose verification state is not SUCCESS gets OnCustomVerificationFinished
        // with SUCCESS and this call ends there; only a SUCCESS state reaches the grant and the
        // handler.
        if (transaction.VerificationState != eBillingTransactionVerificationState.SUCCESS) {
            transaction.OnCustomVerificationFinished(eBillingTransactionVerificationState.SUCCESS);
        } else {
            // A failed purchase reports its error too, so the caller can tell the player.
            if (transaction.TransactionState == eBillingTransactionState.PURCHASED) {
                ApplyPurchase(transaction);
            }

            if (_operationCompletedHandler != null) _operationCompletedHandler(transaction.Error);
        }
    }

    private void OnDidFinishRestoringPurchases(BillingTransaction[] transactions, string error) {
        Debug.Log("[PurchaseController] OnDidFinishRestoringPurchases: count = " + transactions.Length + "; sucess = " + (error == null) + "; " + error);

        if (error == null) {
            // Tracks identifiers already granted, so two restored transactions for one SKU apply
            // it on the first and skip the second.
            var tmpProcessedTypes = new System.Collections.Generic.List<string>();
            
            foreach (var transaction in transactions) {
                if (tmpProcessedTypes.Contains(transaction.ProductIdentifier)) {
                    continue;
                }
                
                Debug.Log("[PurchaseController] OnDidFinishRestoringPurchases transaction: " + transaction);
                
                ApplyPurchase(transaction);
                
                tmpProcessedTypes.Add(transaction.ProductIdentifier);
            }
        }

        // The handler is called on both success and error.
        if (_operationCompletedHandler != null) _operationCompletedHandler(error);
    }

    private void ApplyPurchase(BillingTransaction transaction) {
        Debug.Log("[PurchaseController] ApplyPurchase: " + transaction.TransactionIdentifier);

        // Finds the premium purchase whose Sku equals the store identifier; an identifier with no
        // entry in PremPurchasesContainer throws.
        var purchase = PremPurchasesContainer.GetPremPurchases().FirstOrDefault(tmpPurchase => tmpPurchase.Sku.Equals(transaction.ProductIdentifier));
        
        if (purchase == null) {
            throw new System.SystemException("No purchase found for transaction '" + transaction.ProductIdentifier + "'");
        }
        
        PremPurchaseUtils.OnItemPremPurchased(purchase);
    }
}
