/*
 * Fades a sprite's color between two inspector colors with an NGUI TweenColor, and can snap it
 * back to white. Awake caches the tween and whichever sprite component it finds first. FadeStart
 * and FadeReverse configure the tween, restart it and wait for its duration, so a caller that
 * yields on them resumes once the fade is over.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TweenColor))]
public class ImageFade : MonoBehaviour
{
	//uGUIかNGUIのどれかがアタッチされてることが前提

	//それぞれの型を入れるため
	private SpriteRenderer uni_sprite;
	private UISprite ngui_sprite;
	private UI2DSprite ngui_2dsprite;

	//フェードさせるために使う
	private TweenColor tween;
	public Color start_color;
	public Color end_color;

	/// <summary>
	/// Checks SpriteRenderer, then UISprite, then UI2DSprite and caches only the first one found;
	/// FadeReset relies on the same order.
	/// </summary>
	private void Awake() {
		if(GetComponent<TweenColor>()==null) {
			gameObject.AddComponent<TweenColor>();
		}
		tween = GetComponent<TweenColor>();
		//必ずuGUIかNGUIの付加が前提
		if(GetComponent<SpriteRenderer>()!=null) {
			uni_sprite = GetComponent<SpriteRenderer>();
		}else if(GetComponent<UISprite>()!=null) {
			ngui_sprite = GetComponent<UISprite>();
		}else if(GetComponent<UI2DSprite>()!=null) {
			ngui_2dsprite = GetComponent<UI2DSprite>();
		}
	}

	//######################################
	//フェードイン処理
	public IEnumerator FadeStart(float time) {
		SetFadeTween(start_color, end_color, time);
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
	}

	//フェードアウト処理
	public IEnumerator FadeReverse(float time) {
		// Swaps from and to instead of playing backward, so both fades restart the tween from its
		// beginning.
		SetFadeTween(end_color, start_color, time);
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
	}
	//######################################

	//objの描画色を白に戻す
	public void FadeReset() {
		if(GetComponent<SpriteRenderer>()!=null) {
			uni_sprite.color = Color.white;
		}else if(GetComponent<UISprite>()!=null) {
			ngui_sprite.color = Color.white;
		}else if(GetComponent<UI2DSprite>()!=null) {
			ngui_2dsprite.color = Color.white;
		}
	}

	//自分が持っているTweenColorの初期設定をする
	private void SetFadeTween(Color f, Color t, float set_time) {
		tween.from = f;
		tween.to = t;
		tween.duration = set_time;
	}
}
