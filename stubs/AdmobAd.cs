// Stand-in for the AdMob plug-in: there is no ad network here, so it only says that the ad is loaded.
public class AdmobAd {
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() {
		return instance;
	}

	public void LoadInterstitialAd() {
		System.Console.WriteLine("ad interstitial loaded");
	}
}
