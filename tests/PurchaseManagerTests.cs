/*
 * Runs the purchase flow end to end on a test thread that stands in as the UI thread.
 * StartAsRenlevanGame registers five products, a GooglePlay licence key and an event sink, starts
 * the manager, and pumps the thread until the store is available. Each test then calls one manager
 * entry point and checks the PurchaseProductData events that the client callback collects, along
 * with the product status the manager reports afterwards. PlayStoreBillingService.SigningKey is
 * static, so it is reset after every test.
 */
using System.Security.Cryptography;
using Android.App;
using PlayStoreBilling;
using PurchaseManagement;

namespace Renlevan.Tests
{
    /// <summary>
    /// The purchase flow through PurchaseManager, set up as RenlevanGame.InitPurchaseServices does, against the Play
    /// Store billing stand-in. The test thread is the UI thread: it runs what the flow posts to it.
    /// </summary>
    [Collection("GlobalData.Context")]
    public class PurchaseManagerTests : HostTest
    {
        readonly TestGameThread uiThread = new TestGameThread();
        /// <summary>
        /// Filled by the client event handler set up in StartAsRenlevanGame, in the order the
        /// manager raises events.
        /// </summary>
        readonly List<PurchaseProductData> events = new List<PurchaseProductData>();

        public override void Dispose()
        {
            // SigningKey is static and outlives this instance, so a key set by one test would
            // change the purchase path in the next test.
            PlayStoreBillingService.SigningKey = null;
            uiThread.Dispose();
            base.Dispose();
        }

        /// <summary>As RenlevanGame.InitPurchaseServices, then waits until the store is bound.</summary>
        PurchaseManager StartAsRenlevanGame()
        {
            // Entered before the manager is built, so that everything the manager posts during
            // setup lands on this thread.
            uiThread.Enter();
            PurchaseManager purchaseManager = new PurchaseManager();
            purchaseManager.SetupSupportedStores(PurchaseServiceId.All);
            purchaseManager.SetupBaseAppID("com.allalin.snake");
            purchaseManager.SetupProductID("fruit_s", PurchaseType.Consumable);
            purchaseManager.SetupProductID("fruit_m", PurchaseType.Consumable);
            purchaseManager.SetupProductID("fruit_l", PurchaseType.Consumable);
            purchaseManager.SetupProductID("fruit_xl", PurchaseType.Consumable);
            purchaseManager.SetupProductID("fruit_x2", PurchaseType.NonConsumable);
            string[] licenseKey = new string[] { "LICENSE_KEY_PART_0", "LICENSE_KEY_PART_1", "LICENSE_KEY_PART_2", "LICENSE_KEY_PART_3", "LICENSE_KEY_PART_4", "LICENSE_KEY_PART_5", "LICENSE_KEY_PART_6", "LICENSE_KEY_PART_7" };
            Dictionary<string, string> replacementTable = new Dictionary<string, string>();
            replacementTable.Add("KEY_FRAGMENT", "KEY_REPLACEMENT");
            purchaseManager.SetupLicenseKey(PurchaseServiceId.GooglePlay, licenseKey, new int[] { 2, 5, 0, 1, 7, 4, 6, 3 }, replacementTable);
            purchaseManager.SetupClientEvent((sender, data) => events.Add(data));
            purchaseManager.Start(PurchaseServiceId.All);

            // Nothing runs on the UI thread unless the test pumps it; RunUntil drains the posted
            // work until the store reports available.
            uiThread.RunUntil(() => purchaseManager.IsStoreAvailable());
            // Start-up events are dropped here, so each test's Assert.Single and count checks see
            // only the events its own call raised.
            events.Clear();
            return purchaseManager;
        }

        [Fact]
        public void ProductDataArrivesForEveryProduct()
        {
            PurchaseManager purchaseManager = StartAsRenlevanGame();

            Assert.True(purchaseManager.RequestProductUIData(PurchaseServiceId.All));
            // Five products were set up, so the test pumps until five events have come back.
            uiThread.RunUntil(() => events.Count == 5);

            Assert.All(events, e => Assert.Equal(PurchaseEvent.ProductDataReceived, e.purchaseEvent));
            // Sorting makes the check independent of arrival order; ordinal order puts "fruit_x2"
            // before "fruit_xl", because '2' (0x32) sorts below 'l' (0x6C).
            Assert.Equal(new[] { "fruit_l", "fruit_m", "fruit_s", "fruit_x2", "fruit_xl" }, events.Select(e => e.productID).OrderBy(id => id, StringComparer.Ordinal));
        }

        [Fact]
        public void APurchaseEndsUnpaidWithTheFailureEvent()
        {
            PurchaseManager purchaseManager = StartAsRenlevanGame();

            // No SigningKey is set here, so the request returns false and the failure event is
            // already raised when the call returns, without any pumping.
            Assert.False(purchaseManager.PurchaseProduct("fruit_s", PurchaseServiceId.GooglePlay));

            PurchaseProductData result = Assert.Single(events);
            Assert.Equal(PurchaseEvent.PurchaseFailed, result.purchaseEvent);
            Assert.Equal("fruit_s", result.productID);
            Assert.Equal(PurchaseStatus.NotPurchased, purchaseManager.GetProductPurchaseStatus("fruit_s"));
        }

        [Fact]
        public void RestoreFindsNothing()
        {
            PurchaseManager purchaseManager = StartAsRenlevanGame();

            // The restore call itself succeeds, but the single event it raises is a failure.
            Assert.True(purchaseManager.RestorePurchases(PurchaseServiceId.All));

            PurchaseProductData result = Assert.Single(events);
            Assert.Equal(PurchaseEvent.PurchaseFailed, result.purchaseEvent);
            // The failure event is keyed to the wildcard product id rather than to any one
            // product.
            Assert.Equal("*", result.productID);
        }

        [Fact]
        public void APaidPurchaseWhoseSignatureTheLicenceKeyCannotVerifyIsRefused()
        {
            PurchaseManager purchaseManager = StartAsRenlevanGame();
            // A new 2048-bit key unrelated to the configured licence key, so whatever it signs
            // cannot verify.
            PlayStoreBillingService.SigningKey = RSA.Create(2048);

            Assert.True(purchaseManager.PurchaseProduct("fruit_s", PurchaseServiceId.GooglePlay));
            // With a key set, the request is accepted and the product waits in PurchaseRequested
            // until the checkout result comes back.
            Assert.Equal(PurchaseStatus.PurchaseRequested, purchaseManager.GetProductPurchaseStatus("fruit_s"));
            // The checkout answers paid; the host hands its result on as RenlevanGameTemplate.OnActivityResult does.
            purchaseManager.ContextCallback(new ContextCallBackData(1001, Result.Ok, PlayStoreBillingService.CheckoutResult));

            PurchaseProductData result = Assert.Single(events);
            Assert.Equal(PurchaseEvent.PurchaseFailed, result.purchaseEvent);
            Assert.Equal("fruit_s", result.productID);
            // The refused signature moves the status back from PurchaseRequested to NotPurchased,
            // so nothing is granted.
            Assert.Equal(PurchaseStatus.NotPurchased, purchaseManager.GetProductPurchaseStatus("fruit_s"));
        }
    }
}
