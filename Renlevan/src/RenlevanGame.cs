/*
 * Concrete game that builds on the template. It runs in portrait at 60 updates per second and
 * publishes its identifiers to the global data. It fills the template's hooks: the first screen
 * shown through a loading screen, the ad services, and the purchase catalog with its store key
 * pieces. The template calls these hooks from Initialize and StartGame.
 */
namespace Renlevan
{
	using System;
    using System.Collections.Generic;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Hardware;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using GameStateManagement;
	using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
	using AdManagement;
	using PurchaseManagement;

	public class RenlevanGame : RenlevanGameTemplate
	{
		//-----------------------------------------------------------------
		public RenlevanGame() : base(DisplayOrientation.Portrait, 60)
		{
			// Prepare
			String _gameVersion = "V1.1.0.1";
			// The base constructor has already run by now. Code that reads these values during
			// construction sees them unset, but Initialize reads GameVersion after this body
			// completes.
			String _gameBundleId = "com.allalin.snake";
			String _gameAppStoreId = "0";

			// Store version
			PlatformSupport.GlobalData.GameBundleId = _gameBundleId;
			PlatformSupport.GlobalData.GameAppStoreId = _gameAppStoreId;
			PlatformSupport.GlobalData.GameVersion = _gameVersion;
		}

		protected override void AddInitialScreens()
		{
			// The template's own AddInitialScreens adds nothing.
			base.AddInitialScreens();

			// Add loading screen
			LoadingScreen.Load(screenManager, true, PlayerIndex.One, new GameScreen[] { new MatoPeliScreen() });
		}

        //-----------------------------------------------------------------
        protected override void InitAdServices(bool testMode)
        {
            // The base call runs first: it hands the player ID to the ad manager or registers a
            // back-end callback to do so later.
            base.InitAdServices(testMode);

			// init google analytics
			adManager.InitService (AdServiceID.GoogleAnalytics, AdType.GoogleAnalytics, "snakerewind", null, null, null, null, testMode, false);

			// init banner
			List<string> admob_banner_device_id = new List<string> ();

			if (testMode == true)
			{
				admob_banner_device_id.Add ("0340BA101F9E7BF98E4A8F3A3BD102E0");
			}

			string admob_id = "YOUR_BANNER_APP_ID";
			// Each service is set up with InitService and then started with CreateService. The
			// analytics service above is only initialised.
			adManager.InitService (AdServiceID.AdMob, AdType.Banner, admob_id, null, null, null, null, testMode, false);

			// Set banner on
			adManager.CreateService (AdServiceID.AdMob);

			// init aerserv banner
			adManager.InitService (AdServiceID.AerServ, AdType.Banner, "YOUR_AERSERV_APP_ID", null, null, null, null, testMode, false);
			adManager.CreateService (AdServiceID.AerServ);
        }

        //-----------------------------------------------------------------
        protected override void InitPurchaseServices()
        {
            base.InitPurchaseServices();

            // Supported stores
            PurchaseServiceId supportedStores = PurchaseServiceId.All;

            // The bundle ID was stored by the constructor before Initialize ran, so it is
            // available here.
            purchaseManager.SetupSupportedStores(supportedStores);
            purchaseManager.SetupBaseAppID(PlatformSupport.GlobalData.GameBundleId);

            // Product ID catalog
            purchaseManager.SetupProductID("fruit_s", PurchaseType.Consumable);
            purchaseManager.SetupProductID("fruit_m", PurchaseType.Consumable);
            purchaseManager.SetupProductID("fruit_l", PurchaseType.Consumable);
            purchaseManager.SetupProductID("fruit_xl", PurchaseType.Consumable);
            // Four consumable products and one non-consumable product.
            purchaseManager.SetupProductID("fruit_x2", PurchaseType.NonConsumable);

            // License key for GooglePlay
            _licenseKey = new string[] { "LICENSE_KEY_PART_0", "LICENSE_KEY_PART_1", "LICENSE_KEY_PART_2", "LICENSE_KEY_PART_3", "LICENSE_KEY_PART_4", "LICENSE_KEY_PART_5", "LICENSE_KEY_PART_6", "LICENSE_KEY_PART_7" };
            _orderTable = new int[] { 2, 5, 0, 1, 7, 4, 6, 3 };

            _replacementTable = new Dictionary<string, string>();
            _replacementTable.Add("KEY_FRAGMENT", "KEY_REPLACEMENT");

            // The key pieces, order table and replacement table are passed together and
            // interpreted by the purchase manager.
            purchaseManager.SetupLicenseKey(PurchaseServiceId.GooglePlay, _licenseKey, _orderTable, _replacementTable);

            // Start service
            purchaseManager.Start(supportedStores);
        }
	}

}
