/*
 * Creates one bottom smart banner at class load and shares it statically.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Menu : MonoBehaviour {

    public static BannerView bannerView = new BannerView("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", AdSize.SmartBanner, AdPosition.Bottom);
}
