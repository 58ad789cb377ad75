using System;
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so every Purchaser shares one store connection. A second instance's Start sees it
    /// set and skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public int gems_compradas;

    // Product identifiers for all products capable of being purchased: "convenience" general identifiers for use with Purchasing, and their store-specific identifier counterparts 
    // for use with and outside of Unity Purchasing. Define store-specific identifiers also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    // General product identifiers for the consumable products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    private static string kProductIDConsumable = "consumable";

    // Apple App Store-specific product identifier for the consumable product.
    private static string kProductNameAppleConsumable = "com.unity3d.test.services.purchasing.consumable";


    // Google Play Store-specific product identifier for the consumable product.

    private static string kProductNameGooglePlayConsumable = "com.RalriVia.FusionMasters.";


    private void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Each general id maps to an Apple id with an "F" prefix and an identical Google Play id.
    /// BuyConsumable and ProcessPurchase use the general ids, so all three places must change
    /// together.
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

        //Add products that will be purchasable and indicate its type.

        builder.AddProduct("gems1", ProductType.Consumable, new IDs() {
			{ "Fgems1", AppleAppStore.Name },
			{ "gems1", GooglePlay.Name },
		});


        builder.AddProduct("gems2", ProductType.Consumable, new IDs() {
            { "Fgems2", AppleAppStore.Name },
            { "gems2", GooglePlay.Name },
        });

        builder.AddProduct("gems3", ProductType.Consumable, new IDs() {
            { "Fgems3", AppleAppStore.Name },
            { "gems3", GooglePlay.Name },
        });

        builder.AddProduct("gems4", ProductType.Consumable, new IDs() {
            { "Fgems4", AppleAppStore.Name },
            { "gems4", GooglePlay.Name },
        });

        builder.AddProduct("gems5", ProductType.Consumable, new IDs() {
            { "Fgems5", AppleAppStore.Name },
            { "gems5", GooglePlay.Name },
        });

        builder.AddProduct("pack1", ProductType.Consumable, new IDs() {
            { "Fpack1", AppleAppStore.Name },
            { "pack1", GooglePlay.Name },
        });

        builder.AddProduct("pack2", ProductType.Consumable, new IDs() {
            { "Fpack2", AppleAppStore.Name },
            { "pack2", GooglePlay.Name },
        });





        // Completes asynchronously through OnInitialized or OnInitializeFailed. Until
        // OnInitialized runs, IsInitialized is false and purchases only log "Not initialized".
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// Index 0-4 buys gems1-gems5 and 5-6 buy pack1-pack2. Any other value does nothing. The checks
    /// are independent, but at most one can match.
    /// </summary>
    public void BuyConsumable(int i)
    {
        if (i == 0)
        {
            BuyProductID("gems1");
        }

        if (i == 1)
        {

            BuyProductID("gems2");
        }

        if (i == 2)
        {
            BuyProductID("gems3");
        }

        if (i == 3)
        {
            BuyProductID("gems4");
        }

        if (i == 4)
        {
            BuyProductID("gems5");
        }

        if (i == 5)
        {
            BuyProductID("pack1");
        }

        if (i == 6)
        {
            BuyProductID("pack2");
        }
    }


    void BuyProductID(string productId)
    {
        // Failures are only logged here and the caller gets no result. The real outcome arrives
        // later in ProcessPurchase or OnPurchaseFailed.
        try
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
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
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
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
            // Purchasing must have initialized first. Restored transactions come back through
            // ProcessPurchase like new purchases.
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


    // --- IStoreListener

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
    /// Both references stay null, so every later buy or restore is refused until a new Purchaser
    /// initializes again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        //recibo vem
        bool validPurchase = true;
        // Receipts are checked locally against the tangle data and this app's bundle identifier.
        // Only IAPSecurityException is caught, so any other exception escapes ProcessPurchase.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
        try
        {
            // On Google Play, result will have a single product Id.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(args.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            // The editor's fake store produces receipts that fail validation, so the editor grants
            // content anyway. Devices refuse it.
            if (Application.isEditor)
            {
                validPurchase = true;
                Debug.Log("Dá porque é Editor");
            }
            else
            {
                Debug.Log("Invalid receipt, not unlocking content");
                validPurchase = false;
            }
        }

        // The method returns Complete even for an invalid receipt or an unknown id. The store then
        // treats the transaction as finished and will not deliver it again, so nothing is granted
        // for it later.
        if (validPurchase){
			Debug.Log ("coisito");
        // A consumable product has been purchased by this user.
			if (String.Equals (args.purchasedProduct.definition.id, "gems1", StringComparison.Ordinal)) {
				Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

				// Base gem amounts are gems1 200, gems2 1200, gems3 2500, gems4 6000 and gems5
				// 30000. ReceberGems scales them by multi_gems.
				ReceberGems (200);

			} else if (String.Equals (args.purchasedProduct.definition.id, "gems2", StringComparison.Ordinal)) {
				Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

				ReceberGems (1200);

			} else if (String.Equals (args.purchasedProduct.definition.id, "gems3", StringComparison.Ordinal)) {
				Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

				ReceberGems (2500);

			} else if (String.Equals (args.purchasedProduct.definition.id, "gems4", StringComparison.Ordinal)) {
				Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

				ReceberGems (6000);

			} else if (String.Equals (args.purchasedProduct.definition.id, "gems5", StringComparison.Ordinal)) {
				Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

				ReceberGems (30000);

			} else if (String.Equals (args.purchasedProduct.definition.id, "pack1", StringComparison.Ordinal)) {
				Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

				ReceberPack1 ();

			} else if (String.Equals (args.purchasedProduct.definition.id, "pack2", StringComparison.Ordinal)) {
				Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

				ReceberPack2 ();

			}
			else {
            // Or ... an unknown product has been purchased by this user.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
		}

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }




	/// <summary>
	/// multi_gems is a percentage: 200 gems at 125 gives (int)(200 * 1.25) = 250. The cast drops
	/// any fraction. gems_compradas keeps the unscaled 200, and that base amount is what the server
	/// receives.
	/// </summary>
	public void ReceberGems(int gems){

        ItemQuantidade[] itens = new ItemQuantidade[1];

        itens[0] = new ItemQuantidade(Lista_Itens_Script.itens["gems"], (int)(gems * (UI_Manager.ui_manager.multi_gems / 100f)));

		// This must be set before SetPainelNewItem because AtualizarComprasServer, handed over as
		// the callback, reads it. A later purchase overwrites it.
		gems_compradas = gems;
		UI_Manager.ui_manager.SetPainelNewItem (itens, true, false, 0, AtualizarComprasServer);


	}


	/// <summary>
	/// The pack's 200 gems are not scaled by multi_gems, and gems_compradas records only those
	/// gems, not the stones, gold or cards.
	/// </summary>
	public void ReceberPack1(){

		List<ItemQuantidade> itens = new List<ItemQuantidade> ();

		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["pedra_Nature"], 10));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["pedra_Fire"], 10));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["pedra_Water"], 10));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["pedra_Dark"], 10));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["gold"], 5000));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["gems"], 200));

        //CARTAS
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["carta_Nature26"], 1));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["carta_Fire21"], 1));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["carta_Water29"], 1));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["carta_Dark23"], 1));
        //FIM DAS CARTAS



        gems_compradas = 200;
		UI_Manager.ui_manager.SetPainelNewItem (itens.ToArray(), true, false, 0, AtualizarComprasServer);
	}

	/// <summary>
	/// Same shape as pack1 with larger amounts. Only the 1000 gems are reported to the server.
	/// </summary>
	public void ReceberPack2(){
		
		List<ItemQuantidade> itens = new List<ItemQuantidade> ();

		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["pedra_Nature"], 40));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["pedra_Fire"], 40));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["pedra_Water"], 40));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["pedra_Dark"], 40));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["gold"], 20000));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["gems"], 1000));

		//CARTAS
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["carta_Nature33"], 1));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["carta_Fire31"], 1));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["carta_Water39"], 1));
		itens.Add (new ItemQuantidade (Lista_Itens_Script.itens ["carta_Dark33"], 1));
        //FIM DAS CARTAS
        gems_compradas = 1000;
		UI_Manager.ui_manager.SetPainelNewItem (itens.ToArray(), true, false, 0, AtualizarComprasServer);
	}



	/// <summary>
	/// Sends the account name and the base gem count of the latest purchase. The Pedido names
	/// "AtualizarConta" as the method to run on this script.
	/// </summary>
	public void AtualizarComprasServer(){
		
		WWWForm form = new WWWForm ();
		form.AddField ("username", Conta.conta.Nome);
		form.AddField ("gems_compradas", gems_compradas);

		Server_Script.server.SetDados (new Pedido(Server_Script.AtualizarComprasURL, form, this, "AtualizarConta", "", false));
	}

	/// <summary>
	/// The account is refreshed first, then the deck and inventory.
	/// </summary>
	public void AtualizarConta(){
		Conta.conta.SetContaServer ();
		Conta.conta.SetDeckInventoryServer ();
	}

    /// <summary>
    /// Logs the store-specific id, not the general one used in BuyProductID.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }


}
