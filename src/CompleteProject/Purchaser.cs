using System;
using System.Collections;
using UnityEngine;

using UnityEngine.Purchasing;
namespace CompleteProject
{
    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        private IStoreController m_StoreController;          // The Unity Purchasing system.
        private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        // Product identifiers for all products capable of being purchased: 
        // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
        // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
        // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

        // General product identifiers for the consumable, non-consumable, and subscription products.
        // Use these handles in the code to reference which product to purchase. Also use these values 
        // when defining the Product Identifiers on the store. Except, for illustration purposes, the 
        // kProductIDSubscription - it has custom Apple and Google identifiers. We declare their store-
        // specific mapping to Unity Purchasing's AddProduct, below.
        public static string kProductIDConsumable = "consumable";
        public static string kProductIDNonConsumable = "nonconsumable";
        public static string kProductIDSubscription = "subscription";
        /// <summary>
        /// Coin pack ids. ProcessPurchase grants coins only on an exact, case-sensitive match with
        /// these strings.
        /// </summary>
        public static string kProductIDCoinsFirst = "1000gold";
        public static string kProductIDCoinsSecond = "2000gold";
        /// <summary>
        /// Despite the Subsc names, these two packs are registered as consumables in
        /// InitializePurchasing.
        /// </summary>
        public static string kProductIDSubscThird = "5000gold";
        public static string kProductIDSubscFourth = "10000gold";

        // Apple App Store-specific product identifier for the subscription product.
        private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

        // Google Play Store-specific product identifier subscription product.
        private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";
        public GameManagerShopControl gmShop;
        static Action<bool> pe;
        /// <summary>
        /// Endpoint that receives the purchased coin amount when the account is marked as synced.
        /// </summary>
        private string addURL = "https://game.example/api/add";
        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        /// <summary>
        /// Returns at once only after OnInitialized has stored both references. A call made while
        /// initialization is still pending starts another one.
        /// </summary>
        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }
            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(kProductIDConsumable, ProductType.Consumable);
            // Continue adding the non-consumable product.
            builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
            // Coin packs are consumable, so the same pack can be bought any number of times.
            builder.AddProduct(kProductIDCoinsFirst, ProductType.Consumable);
            builder.AddProduct(kProductIDCoinsSecond, ProductType.Consumable);
            builder.AddProduct(kProductIDSubscThird, ProductType.Consumable);
            builder.AddProduct(kProductIDSubscFourth, ProductType.Consumable);
            // And finish adding the subscription product.
            builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){
                { kProductNameAppleSubscription, "AppleAppStore" },
                { kProductNameGooglePlaySubscription, "GooglePlay" },
            });
            // Kick off the remainder of the set-up with an asynchrous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }
        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }
        /// <summary>
        /// UI entry points for the four coin packs. Each one only starts the purchase. Coins are
        /// granted later, in ProcessPurchase.
        /// </summary>
        public void BuyCoinsFirst()
        {
            BuyProductID(kProductIDCoinsFirst);
        }
        public void BuyCoinsSecond()
        {
            BuyProductID(kProductIDCoinsSecond);
        }
        public void BuyCoinsThird()
        {
            BuyProductID(kProductIDSubscThird);
        }
        public void BuyCoinsFourth()
        {
            BuyProductID(kProductIDSubscFourth);
        }

        public void BuyConsumable()
        {
            // Buy the consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDConsumable);
        }


        public void BuyNonConsumable()
        {
            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDNonConsumable);
        }


        public void BuySubscription()
        {
            // Buy the subscription product using its the general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            // Notice how we use the general product identifier in spite of this ID being mapped to
            // custom store-specific identifiers above.
            BuyProductID(kProductIDSubscription);
        }


        /// <summary>
        /// Reaches the store only after initialization, and only for a product the store reports as
        /// available. Otherwise it just logs, and no purchase callback follows.
        /// </summary>
        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }



        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }


        /// <summary>
        /// After a failure both references stay null, so every buy and restore call only logs until
        /// InitializePurchasing is called again and succeeds.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        /// <summary>
        /// Called by Unity Purchasing for each completed or restored purchase. Coins are credited
        /// locally first. The amount is then sent to the server in a coroutine, and the server's
        /// answer does not change the result returned here.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Ordinal comparison, so ids must match exactly, including case.
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoinsFirst, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // The amount credited here and the one sent to the server must stay equal for each
                // pack.
                gmShop.EarnCoins(1000);
                // String-based StartCoroutine finds the method by name. Renaming SendCreateAccount
                // breaks this without a compile error.
                StartCoroutine("SendCreateAccount", 1000);

            }

            // 2da compra
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoinsSecond, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                gmShop.EarnCoins(2000);
                StartCoroutine("SendCreateAccount", 2000);
            }
            // 3ra compra
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscThird, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                gmShop.EarnCoins(5000);
                StartCoroutine("SendCreateAccount", 5000);
            }
            // 4ta compra
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscFourth, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                gmShop.EarnCoins(10000);
                StartCoroutine("SendCreateAccount", 10000);
            }
     
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Or ... an unknown product has been purchased by this user. Fill in additional products here....
            else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }


        /// <summary>
        /// Logs the store-specific id, not the general id used everywhere else in this class.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
        }

        /// <summary>
        /// Posts the coin amount only when Sincronizado is 1. Otherwise nothing is sent, and
        /// nothing retries later.
        /// </summary>
        IEnumerator SendCreateAccount(int cantidad)
        {
            // GetInt returns 0 for a missing key, so an install that was never synced sends
            // nothing.
            if (PlayerPrefs.GetInt("Sincronizado") == 1) {
                WWWForm form = new WWWForm();
                // PlayerID reads as 0 if it was never saved.
                form.AddField("id", PlayerPrefs.GetInt("PlayerID"));
                form.AddField("monedas", cantidad);
                UnityEngine.Networking.UnityWebRequest download = UnityEngine.Networking.UnityWebRequest.Post(addURL, form);
                // Waits for the request to finish. The coroutine ends early if this GameObject is
                // deactivated or destroyed.
                yield return download.SendWebRequest();

                // On a network or HTTP error the amount is dropped. The coins already credited
                // locally remain.
                if (download.isNetworkError || download.isHttpError)
                {
                    yield break;
                }
                else
                {
                    // FromJson throws if the reply is not valid JSON.
                    var check = UnityEngine.JsonUtility.FromJson<LaravelResponse>(download.downloadHandler.text);
                }
            }
        }
    }
}
