/*
 * Opens a review page, another app page, or a prefilled bug-report mail from buttons. Start
 * prepares the URLs and the mail subject. Each Pre method first sets AdInterstitial.IsExclusion
 * while an ad is active, then dispatches by a menu string.
 */
using UnityEngine;
using System.Collections.Generic;

public class Review : MonoBehaviour
{
	private string review_url;
	private string asobi_url;

	public string email = "None";
	public string subject;

	// Use this for initialization
	private void Start () {
		//プレイヤーに保存してあるURLスキーマを送る
		review_url = PlayerPrefs.GetString("reviewurl", "http://review.example/app");
		asobi_url = "http://apps.example/more";

		email = "support@developer.example";
		subject = "Chocolat Cafe：不具合報告";
		subject = WWW.EscapeURL(subject).Replace("+", "%20");
		subject += "ver105";
	}
	
	public void PreReview() {
		if(AdInterstitial.IsAd) {
			AdInterstitial.IsExclusion = true;
		}
		ReviewAction("Review");
	}

	public void PreAsobi() {
		if(AdInterstitial.IsAd) {
			AdInterstitial.IsExclusion = true;
		}
		ReviewAction("Asobi");
	}

	public void PreReport() {
		if(AdInterstitial.IsAd) {
			AdInterstitial.IsExclusion = true;
		}
		ReviewAction("Report");
	}

	//action
	private void ReviewAction(string menu) {
		switch(menu) {
			case "Review": {
				// Both branches open the same page; only the first visit also stores ReviewFin as
				// 1.
				if(PlayerPrefs.GetInt("ReviewFin") != 1) {
					PlayerPrefs.SetInt("ReviewFin", 1);
					Application.OpenURL(review_url);
				}
				else if(PlayerPrefs.GetInt("ReviewFin") == 1) {
					Application.OpenURL(review_url);
				}
				break;
			}
			case "Report": {
				Application.OpenURL("mailto:"+ email +"?subject="+subject);
				break;
			}
			case "Asobi": {
				Application.OpenURL(asobi_url);
				break;
			}
		}
	}
}
