/*
 * Wraps the Google Play in-app billing service for one Android activity: it fetches SKU details on
 * a background task, starts purchase flows, consumes and restores purchases, and reports each
 * outcome to the IPurchaseManagerSubsystem. A purchase starts in LaunchPurchaseFlow, which stores
 * a payload in _payload and launches the buy intent with request code 1001. The host activity must
 * forward its activity result to HandleActivityResult, which passes it on to
 * HandlePurchaseResponse. That method accepts the data only when its developerPayload equals
 * _payload. Purchase and restore data count as purchased only when VerifySignature checks them
 * against an RSA public key built from _licenseKey, _orderTable and _replacementTable. For
 * consumables, the purchase token is stored in the product's consumeData so that ConsumePurchase
 * can use it later.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using System.Security.Cryptography;
using Com.Android.Vending.Billing;
using Newtonsoft.Json.Linq;
using Java.Security;
using System.Threading.Tasks;
using Java.Security.Spec;

namespace PurchaseManagement
{
    public class InAppBillingHelper  
    {
        /// <summary>
        /// Request code given to StartIntentSenderForResult; HandleActivityResult ignores any
        /// result that carries a different code.
        /// </summary>
        private const int PurchaseRequestCode = 1001;
        /// <summary>
        /// VerifySignature reads the assembled key as an X.509-encoded RSA public key and checks
        /// signatures with SHA1withRSA.
        /// </summary>
        private const string KEY_FACTORY_ALGORITHM = "RSA";
        private const string SIGNATURE_ALGORITHM = "SHA1withRSA";

        private Activity _activity;

        /// <summary>
        /// Payload of the pending purchase. A new flow sets it, and HandlePurchaseResponse resets
        /// it to empty after a matching response, so a second response with the same payload is
        /// reported as failed.
        /// </summary>
        private string _payload;
        private IInAppBillingService _billingService;
        private IPurchaseManagerSubsystem _purchaseManager;


        /// <summary>
        /// Pieces of the Base64 key. VerifySignature joins the _licenseKey entries in the index
        /// order given by _orderTable; for example, orderTable {2,0,1} gives
        /// licenseKey[2]+licenseKey[0]+licenseKey[1]. It then applies each _replacementTable pair
        /// in the dictionary's enumeration order, so overlapping keys depend on that order.
        /// </summary>
        private string[] _licenseKey;
        private int[] _orderTable;
        private Dictionary<string,string> _replacementTable;

        /// <summary>
        /// Only stores the references, with no checks, so a null argument shows up only when a
        /// method uses it.
        /// </summary>
        public  InAppBillingHelper(Activity activity, IInAppBillingService billingService,  IPurchaseManagerSubsystem purchaseManager,string[] licenseKey,int[] orderTable,Dictionary<string,string> replacementTable)
        {

            this._billingService = billingService;
            this._activity = activity;
            this._purchaseManager = purchaseManager;
            this._licenseKey = licenseKey;
            this._orderTable = orderTable;
            this._replacementTable = replacementTable;
         
        }

        /// <summary>
        /// Runs GetSkuDetails on a task-pool thread and returns the task without waiting. The
        /// result is the list of JSON SKU detail strings, or null when the response code is not OK
        /// or the bundle has no detail list. Pass the task to RequestProductDataCallback.
        /// </summary>
        public Task<IList<string>> RequestProductData(List<string> skuList, string itemType)
        {
           
            Task<IList<string>> productListTask = Task.Factory.StartNew(() =>
                {
                   var request = new Bundle();
                   request.PutStringArrayList(Constants.ItemIdList,skuList);  
                   var packageName = _activity.PackageName;
                   Bundle response = _billingService.GetSkuDetails(Constants.APIVersion, packageName, itemType, request);
                   // A bundle without a response code counts as OK, following
                   // GetResponseCodeFromBundle.
                   var responseCode = GetResponseCodeFromBundle(response);
                   switch (responseCode)
                   {
                       case (int)BillingResult.OK:
                           IList<string> dataList = null;
                           if (response.ContainsKey(Constants.SkuDetailsList)){
                               dataList = response.GetStringArrayList(Constants.SkuDetailsList);
                           }
                           return dataList;
                      
                       case (int)BillingResult.UserCancelled :
                       case (int)BillingResult.Error:
                       default:
                          return null;
                   }
               });
            return productListTask;
        }

        /// <summary>
        /// Reading task.Result blocks until the task finishes and rethrows, wrapped in an
        /// AggregateException, if the task faulted. A null task or a null result list reports
        /// nothing.
        /// </summary>
        public void RequestProductDataCallback(Task<IList<string>> task)
        {
                
            if (task != null && task.Result != null)
                {
                    foreach (var productData in task.Result)
                    {                        
                        // Placeholders that stay in place only when parsing throws. If the JSON
                        // parses but lacks a key, the string cast yields null for that field.
                        string productID="*";
                        string title="Title";
                        string description = "Description";
                        string price = "0.00";                                
                        // Every product is reported as Unknown; the SKU details JSON is not used
                        // to set the type.
                        PurchaseType type = PurchaseType.Unknown;
                        try
                        {
                            JObject o = JObject.Parse(productData);
                            productID = (string)o["productId"];
                            title = (string)o["title"];
                            description = (string)o["description"];
                            price =  (string)o["price"];                            
                        }
                        catch (Newtonsoft.Json.JsonException)
                        {
                        }
                        // The notification is posted to the UI thread. The locals are declared
                        // inside the loop, so each posted action captures its own product's
                        // values.
                        Action action = () => 
                            { 
                                _purchaseManager.ProductDataReceived(productID,title,description,price,type,PurchaseServiceId.GooglePlay);
                            };
                       _activity.RunOnUiThread(action);
                    }
                }
        }
    

        /// <summary>
        /// Creates a fresh GUID payload for each purchase, so HandlePurchaseResponse can tell this
        /// flow's result from any earlier one.
        /// </summary>
        public bool LaunchPurchaseFlow(string productId)
        {  
            _payload= Guid.NewGuid().ToString();
            return this.LaunchPurchaseFlow(productId, ItemType.InApp, _payload);
        }
        

        /// <summary>
        /// Returns true only when the bundle is OK and holds a PendingIntent that was started; the
        /// final outcome then arrives later through HandleActivityResult. A cancel, an
        /// already-owned item or an error is reported to the manager right away, and the method
        /// returns false.
        /// </summary>
        bool LaunchPurchaseFlow(string sku, string itemType, string payload){

            _payload = payload;
            bool success = false;
            Bundle buyIntentBundle = _billingService.GetBuyIntent (Constants.APIVersion, _activity.PackageName, sku, itemType, payload);
            // A null bundle keeps this Error code, so it falls to the default branch and is
            // reported as a failure.
            int result = (int)BillingResult.Error;
            if (buyIntentBundle != null){
                result = this.GetResponseCodeFromBundle (buyIntentBundle);
            }
            switch (result) {
                case (int)BillingResult.OK:
                {
                    PendingIntent pendingIntent = buyIntentBundle.GetParcelable (Response.BuyIntent) as PendingIntent;
                    if(pendingIntent != null){
                        _activity.StartIntentSenderForResult (pendingIntent.IntentSender, PurchaseRequestCode, new Intent (), (ActivityFlags)0, (ActivityFlags)0, 0);
                        success = true;
                    }
                }
                break;

                case (int)BillingResult.UserCancelled:
                {
                    this._purchaseManager.ProductPurchaseCancelled(sku,PurchaseServiceId.GooglePlay);
                }
                break;                

                // For an owned consumable with no stored token, RestorePurchases("inapp") is
                // called to fetch the token so that it can be consumed. In every other case the
                // item is reported as restored.
                case (int)BillingResult.ItemAlreadyOwned:
                {
                    PurchaseProductData productData = this._purchaseManager.GetProductData(sku);
                    if(productData != null && productData.purchaseType == PurchaseType.Consumable && productData.consumeData == null){
                        RestorePurchases("inapp");
                    }
                    else
                    {
                        this._purchaseManager.ProductPurchaseRestored(sku,PurchaseServiceId.GooglePlay);
                    }
                }
                break;

                default:
                {
                    this._purchaseManager.ProductPurchaseFailed(sku,null,PurchaseServiceId.GooglePlay);
                }
                break;
            }
            return success;

        }

        /// <summary>
        /// A non-consumable returns true without calling the service. A consumable with no stored
        /// token returns false. With a token, the method returns true and notifies
        /// ProductPurchaseConsumed only when the service returns OK. The token stays in consumeData
        /// afterwards.
        /// </summary>
        public bool ConsumePurchase(string productId){
            
            bool success = false;
            PurchaseProductData productData = _purchaseManager.GetProductData(productId);
            if(productData.purchaseType == PurchaseType.Consumable){
                string token = (string)productData.consumeData;       
                if(token != null){
                    var result = _billingService.ConsumePurchase(Constants.APIVersion,_activity.PackageName,token);

                    // DeveloperError, ItemUnavailable, NetworkUnavailable and any other unlisted
                    // code all leave success false and send no notification.
                    switch(result){
                        case (int)BillingResult.DeveloperError:
                        case (int)BillingResult.ItemUnavailable:
                        case (int)BillingResult.NetworkUnavailable:
                            break;
                        case (int)BillingResult.OK:
                            success = true;
                            _purchaseManager.ProductPurchaseConsumed(productId,PurchaseServiceId.GooglePlay);
                            break;
                    }
                }
            }else{
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Queries owned items of the given type, with null passed as the continuation token, and
        /// reports each entry to the manager. It returns true whenever an OK bundle is processed,
        /// even if individual entries fail or none are owned. A non-OK response returns false after
        /// reporting "*" as failed.
        /// </summary>
        public bool RestorePurchases(string itemType)
        {
            bool success = false;
            Bundle ownedItems = _billingService.GetPurchases(Constants.APIVersion,_activity.PackageName,itemType,null);
                 
            int response = (int)BillingResult.Error;
            if(ownedItems != null){
                response = GetResponseCodeFromBundle(ownedItems);
            }
            switch(response){
                case (int)BillingResult.OK:
                    if(ownedItems != null){
                        var ownedSkus = ownedItems.GetStringArrayList(Response.InAppPurchaseItemList);
                        var purchaseDataList = ownedItems.GetStringArrayList(Response.InAppPurchaseDataList);
                        // The SKU, data and signature lists are read in parallel: entry i of each
                        // belongs to the same purchase.
                        var signatureList = ownedItems.GetStringArrayList(Response.InAppDataSignature);

                        if(ownedSkus != null && ownedSkus.Count > 0 ){
                        
                            // The loop is bounded by purchaseDataList.Count; ownedSkus is used
                            // only to decide whether any items exist.
                            for(int i = 0; i < purchaseDataList.Count; ++i){

                                string productId =null;
                                string consumeData = null;
                                // Defaults to Canceled, so an entry whose JSON cannot be parsed is
                                // reported as failed with a null productId.
                                int purchaseState = ((int)PurchaseState.Canceled);
                                string data = purchaseDataList[i];
                                // A signature list shorter than the data list leaves the signature
                                // null, and VerifySignature then returns false.
                                string signature = (signatureList != null && i < signatureList.Count) ? signatureList[i] : null;
                                if( data != null)
                                {
                                    try
                                    {
                                        JObject o = JObject.Parse(data);
                                        productId = (string)o["productId"];
                                        purchaseState = (int)o["purchaseState"];
                                        consumeData = (string)o["purchaseToken"];                                        
                                    }
                                    catch (Newtonsoft.Json.JsonException)
                                    {
                                    }
                                }
                              
                                // Only a purchased entry with a valid signature is restored. For
                                // consumables its token is stored so that ConsumePurchase can use
                                // it later.
                                if (purchaseState == ((int)PurchaseState.Purchased)){       
                                    if(this.VerifySignature(data,signature)){
                                        var productData = this._purchaseManager.GetProductData(productId);
                                        if(productData.purchaseType == PurchaseType.Consumable ){
                                            productData.consumeData = consumeData;
                              
                                        }
                                        this._purchaseManager.ProductPurchaseRestored(productId,PurchaseServiceId.GooglePlay);                                    
                                    }else{
                                        this._purchaseManager.ProductPurchaseFailed(productId,null,PurchaseServiceId.GooglePlay);
                                    }
                                }else if ( purchaseState == ((int)PurchaseState.Canceled)){
                                    this._purchaseManager.ProductPurchaseFailed(productId,null,PurchaseServiceId.GooglePlay);
                                }else if ( purchaseState == ((int)PurchaseState.Refunded)){
                                    this._purchaseManager.ProductPurchaseRefunded(productId,PurchaseServiceId.GooglePlay);
                                }
                            }

                        }else{
                            //there was no owned consumables
                            this._purchaseManager.ProductPurchaseFailed("*",null,PurchaseServiceId.GooglePlay);
                            
                        }
                        success = true;
                    }else{
                        //no bundle items 
                        this._purchaseManager.ProductPurchaseFailed("*",null,PurchaseServiceId.GooglePlay);
                    }
                    break;
                default:
                    this._purchaseManager.ProductPurchaseFailed("*",null,PurchaseServiceId.GooglePlay);
                    break;
            }
            return success;
        }

        /// <summary>
        /// Only Canceled and Ok results carrying request code 1001 go on. A Canceled result still
        /// reads the billing response code from the intent, so that code decides the outcome. A
        /// null intent leaves the code at Error, which is reported as a failure.
        /// </summary>
        public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
           
            int responseCode = (int)BillingResult.Error;
            string purchaseData = null;
            string purchaseSignature = null;

            switch (resultCode)
            {
                case Result.Canceled:
                case Result.Ok:
                    if (requestCode != PurchaseRequestCode)
                        return;
                    if( data != null){
                        responseCode = data.GetIntExtra(Response.Code, (int)BillingResult.Error);
                        purchaseData = data.GetStringExtra(Response.InAppPurchaseData);
                        purchaseSignature = data.GetStringExtra(Response.InAppDataSignature);
                    }
                    this.HandlePurchaseResponse(responseCode, purchaseData, purchaseSignature);
                    break;

            }
        }

        /// <summary>
        /// Parses the purchase JSON over defaults: productId "*", state Purchased, and placeholder
        /// payload and token. If purchaseData is null, developerPayload stays the literal
        /// "developerPayload". That value differs from any GUID payload and from the reset empty
        /// string, so an OK response without data is reported as failed.
        /// </summary>
        void HandlePurchaseResponse(int responseCode, string purchaseData, string purchaseSignature)
        {
            string productId="*";
            int purchaseState = ((int)PurchaseState.Purchased);
            string developerPayload = "developerPayload";
            string purchaseToken = "purchaseToken";

            //I don't really know what the data is supposed to contain, but experience has shown it to be JSON type format.
            //see https://developer.android.com/reference/com/android/vending/billing/IInAppBillingService.html
            
            if( purchaseData != null)
            {
                try
                {
                    JObject o = JObject.Parse(purchaseData);
                    productId = (string)o["productId"];

                    string packageName = (string)o["packageName"];
                    purchaseState = (int)o["purchaseState"];
                    string orderId = (string)o["orderId"];

                    developerPayload = (string)o["developerPayload"];
                    purchaseToken = (string)o["purchaseToken"];
                }
                catch (Newtonsoft.Json.JsonException)
                {
                }
            }
            // OK and ItemAlreadyOwned share one path; in both, the payload check decides whether
            // the data is trusted.
            switch (responseCode){
                case (int)BillingResult.OK:
                case (int)BillingResult.ItemAlreadyOwned:
                     
                    // A response whose payload differs from the one stored by LaunchPurchaseFlow
                    // is reported as failed instead of being processed.
                    if(developerPayload.Equals(this._payload)){
                        //this makes sure the response data is from the request.

                        this._payload="";

                        // A purchased state is trusted only after signature verification. For
                        // consumables the token is stored so that ConsumePurchase can use it
                        // later.
                        if (purchaseState ==  ((int)PurchaseState.Purchased) )
                        {
                            //SKU was successfully purchased...
                            if(this.VerifySignature(purchaseData,purchaseSignature)){
                                var productData = this._purchaseManager.GetProductData(productId);
                                if(productData.purchaseType == PurchaseType.Consumable ){
                                    productData.consumeData = purchaseToken;
                                }
                                this._purchaseManager.ProductPurchaseSucceeded(productId,PurchaseServiceId.GooglePlay);
                            }else{
                                this._purchaseManager.ProductPurchaseFailed(productId,null,PurchaseServiceId.GooglePlay);
                            }
                        }else if (purchaseState == ((int)PurchaseState.Canceled))
                        {
                            //SKU was cancelled 
                            this._purchaseManager.ProductPurchaseCancelled(productId,PurchaseServiceId.GooglePlay);
                        }else if (purchaseState == ((int)PurchaseState.Refunded))
                        {
                            this._purchaseManager.ProductPurchaseRefunded(productId,PurchaseServiceId.GooglePlay);
                        }
                    }else{
                        this._purchaseManager.ProductPurchaseFailed(productId,null,PurchaseServiceId.GooglePlay);
                    }
                    break;

                case (int)BillingResult.UserCancelled:
                    this._purchaseManager.ProductPurchaseCancelled(productId,PurchaseServiceId.GooglePlay);
                    break;

                default:
                    this._purchaseManager.ProductPurchaseFailed(productId,null,PurchaseServiceId.GooglePlay);
                    break;
            }
        }

        /// <summary>
        /// Follows the same rules as GetResponseCodeFromBundle but reads from intent.Extras: a
        /// missing code means OK, a Java number is converted with IntValue, and anything else gives
        /// Error.
        /// </summary>
        int GetReponseCodeFromIntent(Intent intent)
        {
            int responseCode  = (int)BillingResult.Error;
            if( intent != null){
                object o = intent.Extras.Get(Response.Code);         
                if (o == null)
                {
                    responseCode = (int)BillingResult.OK;
                }

                if (o is Java.Lang.Number){
                    responseCode = ((Java.Lang.Number)o).IntValue();
                }
            }
            return responseCode;
        }

        /// <summary>
        /// A bundle with no Response.Code entry counts as OK. A Java.Lang.Number is returned as its
        /// int value. Any other type, or a null bundle, gives Error.
        /// </summary>
        int GetResponseCodeFromBundle(Bundle bundle){
            if (bundle != null) {
                object o = bundle.Get (Response.Code);
                if (o == null) {
                    return (int)BillingResult.OK;
                }

                if (o is Java.Lang.Number) {
                    int v = ((Java.Lang.Number)o).IntValue ();
                    return v;
                }
            }
            return ((int)BillingResult.Error);
        }

        /// <summary>
        /// Rebuilds the public key on every call, then checks signature against the UTF-8 bytes of
        /// data. It returns true only when Verify succeeds. Every listed exception is swallowed and
        /// leaves the result false.
        /// </summary>
        bool VerifySignature(string data, string signature) 
        {
            var licenseKey = "";
            
            for(int i=0;i<_orderTable.Length;++i){
                licenseKey += _licenseKey[_orderTable[i]];
            }
            
            foreach(var pattern in _replacementTable){
                licenseKey = licenseKey.Replace(pattern.Key, pattern.Value);
            }
           
            IPublicKey key=null;
            Java.Security.Signature sig=null;
            
            bool verified=false;

            try
            {
                // If decoding or key creation throws a caught exception, key stays null before the
                // verification block runs.
                var encodedKey = Convert.FromBase64String(licenseKey);
                var keyFactory = KeyFactory.GetInstance(KEY_FACTORY_ALGORITHM);
                key = keyFactory.GeneratePublic(new X509EncodedKeySpec(encodedKey));
            }
            catch (ArgumentNullException)
            {
            }
            catch (NoSuchAlgorithmException)
            {
            }
            catch (FormatException)
            {
            }
            catch (InvalidKeySpecException)
            {
            }

            try
            {
                sig = Java.Security.Signature.GetInstance(SIGNATURE_ALGORITHM);
                sig.InitVerify(key);
                // The bytes must be the exact purchase JSON string as received; a null data string
                // throws ArgumentNullException here, which is caught.
                sig.Update(System.Text.Encoding.UTF8.GetBytes(data));

                // The signature is Base64-decoded before the check. A null or malformed signature
                // throws ArgumentNullException or FormatException, both caught, so the result
                // stays false.
                if (sig.Verify(Convert.FromBase64String(signature)))
                {                
                    verified = true;
                }
            }
            catch(ArgumentNullException)
            {
            }
            catch (NoSuchAlgorithmException)
            {
            }
            catch (InvalidKeyException)
            {
            }
            catch (SignatureException)
            {
            }
            catch (FormatException)
            {
            }

            return verified;
        }
    }
}
