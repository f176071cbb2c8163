/*
 * Tweens a target sprite's color between its starting color and change_color. Init must run first:
 * it caches the sprite, TweenColor and Collider2D from obj, and it records the sprite's current
 * color as origin_color. Each coroutine enables the collider while the tween plays and disables it
 * once the given time has passed.
 */
using UnityEngine;
using System.Collections;

public class UI_Color : MonoBehaviour
{
	//画像の参照取得
	public UI2DSprite sprite{get;set;}
	//Tweenアニメーションの参照取得
	public TweenColor tween{get;set;}
	public Collider2D col2d{get;set;}

	//変化させるオブジェクト
	public GameObject obj;

	//変化させたい色
	public Color change_color;
	//元の色：初期化させたときに設定される
	private Color origin_color;

	public void Init()
	{
		sprite=obj.GetComponent<UI2DSprite>();
		tween=obj.GetComponent<TweenColor>();
		col2d=obj.GetComponent<Collider2D>();
		origin_color=sprite.color;
	}
	//カラー変更
	public IEnumerator ColorChange(float time)
	{
		col2d.enabled=true;
		tween.from=origin_color;
		tween.to=change_color;
		tween.duration=time;
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
		col2d.enabled=false;
	}
	//カラー変更 戻す
	public IEnumerator ColorReturn(float time)
	{
		col2d.enabled=true;
		tween.from=change_color;
		tween.to=origin_color;
		tween.duration=time;
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
		col2d.enabled=false;
	}
}
