/*
 * Checks the point store, the review, report and more-apps links, the brightness setter, and which
 * full-screen ads the interstitial's flags pick.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : StageTest
{
	[Fact]
	public void Points_start_from_the_saved_initial_value_and_change_by_the_amount()
	{
		Load<Manager01>("Stage01");
		var points = Obj("PointManager").GetComponent<PointManager>();

		// From a fresh store, InitPoint gives 10, and Change(-13) then gives -3.
		points.InitPoint();
		Assert.Equal(10, PlayerPrefs.GetInt("Point"));
		points.Change(-13);
		Assert.Equal(-3, PlayerPrefs.GetInt("Point"));
		// InitPoint adds the saved initial value to the current points rather than replacing them:
		// -3 + 5 = 2.
		PlayerPrefs.SetInt("Init_Point", 5);
		points.InitPoint();
		Assert.Equal(2, PlayerPrefs.GetInt("Point"));
	}

	[Fact]
	public void Review_report_and_more_apps_open_their_links()
	{
		Load<Manager01>("Stage01");
		// Cleared first, so the test shows that opening the review link is what sets the flag.
		AdInterstitial.IsExclusion = false;

		Call("Review", "PreReview");
		Assert.Contains("url: http://review.example/app", Output);
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
		Assert.True(AdInterstitial.IsExclusion);
		Call("Review", "PreReport");
		// Only the report link is inspected. Its subject must encode spaces as %20, not +, and
		// must carry the version.
		var mail = Output.Substring(Output.IndexOf("url: mailto:support@developer.example?subject="));
		Assert.Contains("%20", mail);
		Assert.DoesNotContain("+", mail);
		Assert.Contains("ver105", mail);
		Call("Review", "PreAsobi");
		Assert.Contains("url: http://apps.example/more", Output);
	}

	[Fact]
	public void Screen_brightness_returns_what_was_set()
	{
		ScreenBrightness.SetBrightness(0.25f);
		Assert.Equal(0.25f, ScreenBrightness.GetBrightness());
	}

	[Fact]
	public void Interstitial_shows_the_networks_its_flags_name_with_one_i_mobile_kind()
	{
		Load<Manager01>("Stage01");
		var interstitial = Obj("GameInterstatial").GetComponent<GameInterstatial>();

		// Each flag that is set shows its own network's ad. UnityAds is not flagged, so it must
		// not run.
		interstitial.InterstitialType = AdInterstitialType.Nend | AdInterstitialType.Imobile | AdInterstitialType.Zucks;
		interstitial.FullScreenAdShow();
		Assert.Contains("ad: nend interstitial shown", Output);
		Assert.Contains("ad: i-mobile interstitial shown", Output);
		Assert.Contains("ad: zucks interstitial shown", Output);
		Assert.DoesNotContain("unity ads", Output);

		interstitial.InterstitialType = AdInterstitialType.ImobileText | AdInterstitialType.UnityAds;
		interstitial.FullScreenAdShow();
		Assert.Contains("ad: i-mobile text popup shown", Output);
		Assert.Contains("ad: unity ads video shown", Output);

		var before = Output;
		// Setting both Imobile flags at once shows neither kind. Only the output written after
		// this call is searched.
		interstitial.InterstitialType = AdInterstitialType.Imobile | AdInterstitialType.ImobileText;
		interstitial.FullScreenAdShow();
		Assert.DoesNotContain("i-mobile", Output.Substring(before.Length));
	}
}
