/*
 * Init sets the ad network and registers MovieAdsFinished with UnityAdsUtility, so it must run
 * before MovieAds shows a video through AdInterstitial. When an ad finishes, the hint numbered
 * target_num is stored as "unlock" in PlayerPrefs, and the hint web view reloads and shows it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UI_Hint : MonoBehaviour
{
	public GameObject obj;
	public HintWebView hint_web;
	public GameObject close;
	string movie_ad;

	public int target_num { get; set; }

	public void Init() {
		movie_ad = "unityads";
		MovieAdsFinish ();
	}

	public void MovieAdsFinish() {
		UnityAdsUtility.SetUnityAdsEventFinished(this.MovieAdsFinished);
	}

	public void MovieAdsSkip() {
	}

	public void MovieAds() {
		if (movie_ad == "unityads") {
			AdInterstitial.Instance.UnityAdsShow ();
		} else if (movie_ad == "maio") {
			AdInterstitial.Instance.OnMaioReward = delegate {
				MovieAdsFinished ();
			};
			AdInterstitial.Instance.MaioShow ();
		}
		AdInterstitial.IsExclusion = true;
	}

	private void MovieAdsFinished() {
		UnityEngine.PlayerPrefs.SetString ("Hint" + target_num, "unlock");
		hint_web.Reload (target_num);
		hint_web.Show ();
	}

	private void MovieAdsSkipped() {
	}
}
