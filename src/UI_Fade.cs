/*
 * Wraps an ImageFade on obj. Init activates obj and caches its components, so it must run before
 * the other calls. FadeIn keeps the collider enabled while the fade coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class UI_Fade : MonoBehaviour
{
	public ImageFade i_fade{get;set;}
	public Collider2D col2d{get;set;}
	public GameObject obj;

	//初期化　アクティブになる
	public void Init()
	{
		obj.SetActive(true);
		i_fade=obj.GetComponent<ImageFade>();
		col2d=obj.GetComponent<Collider2D>();
	}

	//フェードイン
	public IEnumerator FadeIn(float time)
	{
		col2d.enabled=true;
		yield return StartCoroutine(i_fade.FadeStart(time));
		col2d.enabled=false;
	}

	//フェードアウト
	public IEnumerator FadeOut(float time)
	{
		col2d.enabled=true;
		// The collider stays enabled after fading out; only FadeIn turns it off again.
		yield return StartCoroutine(i_fade.FadeReverse(time));
	}

	//リセット
	public void FadeReset()
	{
		i_fade.FadeReset();
	}
}
