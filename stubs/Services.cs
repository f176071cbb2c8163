// Stand-ins for the outside code and services the scripts call: the audio plug-in, the ad
// networks, the game's logging server and the hint web view. None is reached; each prints what it
// is asked to do.
using System;
using System.Collections;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioController Instance { get { return FindObjectOfType<AudioController>(); } }

	public static void Play(string sound)
	{
		Debug.Log("sound: " + sound);
	}

	public static void PauseAll()
	{
		Debug.Log("sound: all paused");
	}

	public static void UnpauseAll()
	{
		Debug.Log("sound: all resumed");
	}
}

/// <summary>
/// Instance is the scene's T.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get { return FindObjectOfType<T>(); } }
}

public class AdManager : Singleton<AdManager>
{
	public void BannerShow(string space) { Debug.Log("ad: banner " + space + " shown"); }
	public void BannerHide(string space) { Debug.Log("ad: banner " + space + " hidden"); }
	public void RectangleShow(string space) { Debug.Log("ad: rectangle " + space + " shown"); }
	public void RectangleHide(string space) { Debug.Log("ad: rectangle " + space + " hidden"); }
	public virtual void MoreAppShow() { Debug.Log("ad: more apps shown"); }
}

[Flags]
public enum AdInterstitialType
{
	Nend = 1,
	Imobile = 2,
	ImobileText = 4,
	UnityAds = 8,
	Zucks = 16,
}

/// <summary>
/// IsAd is true while the player has not paid to remove ads, which this stand-in never learns.
/// </summary>
public class AdInterstitial : Singleton<AdInterstitial>
{
	public static bool IsAd = true;
	public static bool IsExclusion;
	public AdInterstitialType InterstitialType;
	public Action OnMaioReward;

	public virtual void FullScreenAdShow() { Debug.Log("ad: full-screen ad"); }
	public void NendShow() { Debug.Log("ad: nend interstitial shown"); }
	public void ImobileNormalShow() { Debug.Log("ad: i-mobile interstitial shown"); }
	public void ImobileTextPopupShow() { Debug.Log("ad: i-mobile text popup shown"); }
	public void ZucksShow() { Debug.Log("ad: zucks interstitial shown"); }

	/// <summary>
	/// The video is taken as watched to its end.
	/// </summary>
	public void UnityAdsShow()
	{
		Debug.Log("ad: unity ads video shown");
		UnityEngine.Advertisements.UnityAdsUtility.Finished();
	}

	public void MaioShow()
	{
		Debug.Log("ad: maio video shown");
		OnMaioReward?.Invoke();
	}
}

public class HintWebView : MonoBehaviour
{
	public void Reload(int hint) { Debug.Log("web: hint page " + hint + " loaded"); }
	public void Show() { Debug.Log("web: hint page shown"); }
	public void Hide() { Debug.Log("web: hint page hidden"); }
}

/// <summary>
/// The shared-system component the manager holds; nothing calls into it.
/// </summary>
public class Common : MonoBehaviour
{
}

namespace UnityEngine.Advertisements
{
	public static class UnityAdsUtility
	{
		static Action finished;

		public static void SetUnityAdsEventFinished(Action on_finished)
		{
			finished = on_finished;
		}

		internal static void Finished()
		{
			finished?.Invoke();
		}
	}
}

namespace ActTransmission
{
	public class PostData
	{
		public readonly string key;
		public readonly int value;

		public PostData(string key, int value)
		{
			this.key = key;
			this.value = value;
		}
	}

	/// <summary>
	/// The game's logging server is not reached: each post is printed.
	/// </summary>
	public static class DataTransmission
	{
		public static IEnumerator LogToServer(bool wait, params PostData[] data)
		{
			foreach (var post in data)
			{
				Debug.Log("server: " + post.key + "=" + post.value);
			}
			yield return null;
		}
	}
}
