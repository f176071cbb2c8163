/*
 * Shows full-screen ads: after the base call, each network flag set in InterstitialType triggers
 * that network's own show call.
 */
using UnityEngine;

public class GameInterstatial : AdInterstitial
{
	public override void FullScreenAdShow ()
	{
		base.FullScreenAdShow ();
		if(InterstitialType.HasFlag(AdInterstitialType.Nend))NendShow ();
		// The two Imobile flags exclude each other here, so when both are set neither Imobile ad
		// is shown.
		if(InterstitialType.HasFlag(AdInterstitialType.Imobile) && 
			!InterstitialType.HasFlag(AdInterstitialType.ImobileText))ImobileNormalShow();
		if(!InterstitialType.HasFlag(AdInterstitialType.Imobile) && 
			InterstitialType.HasFlag(AdInterstitialType.ImobileText))ImobileTextPopupShow();
		if(InterstitialType.HasFlag(AdInterstitialType.UnityAds))UnityAdsShow();
		if(InterstitialType.HasFlag(AdInterstitialType.Zucks))ZucksShow();
	}
}
