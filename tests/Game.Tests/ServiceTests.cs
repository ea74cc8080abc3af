/*
 * Exercises the ad and in-app purchase scripts through the test host, checking what the ad and
 * store stubs record. Interstitial calls are compared with the list of shown interstitials. The
 * video and cross-promotion scripts are stepped frame by frame. Purchases go through a small
 * listener component that collects the items it is granted. The constructor sets every screen flag
 * of AlternateAdCall to true, and xUnit runs it before each test, so every screen starts eligible
 * for interstitials.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Xunit;
using Ads = SelteMex.MelrovikAds;

namespace Game.Tests
{
	// The ad and purchase services: AlternateAdCall, UnityAdsSample, CrossPromoIcon, AndroidInAppPurchases.
	public class ServiceTests : Play
	{
		/// <summary>
		/// Receives purchase callbacks. Each granted SKU is appended, so a repeated grant shows up
		/// as a repeated entry.
		/// </summary>
		class Buyer : MonoBehaviour, TorlaRa.IinAppPurchaseEvents
		{
			public readonly List<string> granted = new List<string>();
			public void PurchaseSuccessful(string sku) { granted.Add(sku); }
		}

		public ServiceTests()
		{
			AlternateAdCall.MainMenu = AlternateAdCall.LevelSelection = AlternateAdCall.Gameplay = AlternateAdCall.Pause = true;
			AlternateAdCall.LevelSuccess = AlternateAdCall.LevelFail = AlternateAdCall.AdFail = true;
		}

		[Theory]
		[InlineData("MainMenu")]
		[InlineData("LevelSelection")]
		[InlineData("Gameplay")]
		[InlineData("Pause")]
		[InlineData("LevelSuccess")]
		[InlineData("LevelFail")]
		[InlineData("AdFail")]
		public void InterstitialsAlternateEachScreensTwoSlotsAndLeaveOtherScreensAlone(string screen)
		{
			// Picks a second screen that differs from the tested one, so the test can show that
			// the two screens alternate independently. For "Pause" it picks "Gameplay"; for every
			// other screen it picks "Pause".
			string other = screen == "Pause" ? "Gameplay" : "Pause";
			AlternateAdCall.CallInterstitialAd(screen);
			AlternateAdCall.CallInterstitialAd(other);
			AlternateAdCall.CallInterstitialAd(screen);
			// The "Scene" suffix still counts as the other screen's second call. The expected list
			// shows it recorded as other + "Alternate".
			AlternateAdCall.CallInterstitialAd(other + "Scene");
			AlternateAdCall.CallInterstitialAd(screen);
			AlternateAdCall.CallInterstitialAd("Shop");

			// Each screen goes plain, Alternate, plain again. The unknown "Shop" screen records
			// nothing.
			Assert.Equal(new[] { screen, other, screen + "Alternate", other + "Alternate", screen }, Ads.Interstitials);
		}

		[Fact]
		public void UnityVideoIsShownOnceTheSdkIsReady()
		{
			UnityAdsSample ads = Script<UnityAdsSample>("UnityAds", null);
			ads.ShowUnityVideo();
			// No video is shown before the ads finish initialising. Two frames later exactly one
			// has been shown, and three more frames add none.
			Assert.Equal(0, UnityEngine.Advertisements.Advertisement.VideosShown);
			Host.Step(2);
			Assert.True(UnityEngine.Advertisements.Advertisement.isInitialized);
			Assert.Equal(1, UnityEngine.Advertisements.Advertisement.VideosShown);
			Host.Step(3);
			Assert.Equal(1, UnityEngine.Advertisements.Advertisement.VideosShown);
		}

		[Fact]
		public void CrossPromoIconWaitsForThePackagesAsksForAnIconAndItsClickOpensThatPackage()
		{
			UnityEngine.UI.RawImage image = Make("Icon", typeof(UnityEngine.UI.RawImage)).GetComponent<UnityEngine.UI.RawImage>();
			image.enabled = false;
			CrossPromoIcon icon = Script<CrossPromoIcon>("CrossPromo", c => c.crossPromoIconImage = image);
			Host.Run(2.5f);
			// Before the ads are initialised, no icon is requested even after 2.5 s of frames.
			Assert.Empty(Host.RequestedUrls);

			Ads.init(null);
			Stopwatch clock = Stopwatch.StartNew();
			Host.Run(1f);
			// The icon request must not block on a network look-up. The expected log entry records
			// that no connection was found.
			Assert.True(clock.ElapsedMilliseconds < 3000, "the DNS look-up took " + clock.ElapsedMilliseconds + " ms");
			string url = Assert.Single(Host.RequestedUrls);
			// Removes the fixed prefix and the ".png" extension from the requested URL to recover
			// the package name, which must be one of the '*'-separated cross-promo packages.
			string package = url.Substring("http://www.promo-icons.example/sdk/unity/gss3D/icon/".Length).Replace(".png", "");
			Assert.Contains(package, Ads.CrossPromoPackages.Split('*'));
			Assert.Equal(new[] { "Internet Not Available" }, SelteMex.UtilsGssSdk.Logged);
			// The image stays disabled because no icon is delivered. A click still opens the store
			// page of the package that was asked for.
			Assert.False(image.enabled);

			icon.CrossPromoClick();
			Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=" + package }, Host.OpenedUrls);
		}

		Buyer Shop(string sku)
		{
			// Creates a purchases script that sells only the given SKU, plus a listener, then
			// steps one frame so both start up before any purchase.
			Script<TorlaRa.AndroidInAppPurchases>("InApp", s => s.SKUs = new[] { sku });
			Buyer buyer = Script<Buyer>("Buyer", null);
			Host.Step();
			return buyer;
		}

		[Fact]
		public void UnpaidPurchaseFailsAndGrantsNothing()
		{
			Buyer buyer = Shop("coins");
			int failures = 0;
			// Counts failure events. The handler is removed in finally, so a throwing purchase
			// does not leave it subscribed for other tests.
			System.Action<int, string> failed = (code, message) => failures++;
			OpenIABEventManager.purchaseFailedEvent += failed;
			try { TorlaRa.AndroidInAppPurchases.PurchaseItem("coins", buyer); }
			finally { OpenIABEventManager.purchaseFailedEvent -= failed; }

			Assert.Equal(1, failures);
			Assert.Empty(buyer.granted);
			// A later inventory query must not grant the unpaid item either.
			OnePF.OpenIAB.queryInventory(new[] { "coins" });
			Assert.Empty(buyer.granted);
		}

		[Fact]
		public void PaidPurchaseIsQueriedConsumedAndGrantedOnce()
		{
			// Makes the store stub report every SKU as paid.
			OnePF.OpenIAB.StoreAnswersPaid = sku => true;
			Buyer buyer = Shop("coins");
			TorlaRa.AndroidInAppPurchases.PurchaseItem("coins", buyer);
			Assert.Equal(new[] { "coins" }, buyer.granted);

			// The inventory query grants nothing more, so the first purchase was consumed. A
			// purchase passed a null listener still adds to the buyer from the earlier purchase.
			OnePF.OpenIAB.queryInventory(new[] { "coins" });
			Assert.Single(buyer.granted);
			TorlaRa.AndroidInAppPurchases.PurchaseItem("coins", null);
			Assert.Equal(new[] { "coins", "coins" }, buyer.granted);
		}
	}
}
