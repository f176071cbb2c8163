/*
 * Shakes this object by looping a TweenPosition between its rest position and rest plus
 * shake_position, then lets the final cycle finish.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TweenPosition))]
public class ShakeScreen : MonoBehaviour
{
	//カメラをアタッチして使用。（位置情報の初期化) 

	//アタッチされているTweenをここから設定する
	private TweenPosition tween;
	private Vector3 init_position;
	public Vector3 shake_position;	//振れる具体的な範囲


	public void Init() {
		if(GetComponent<TweenPosition>()==null) {
			gameObject.AddComponent<TweenPosition>();
		}
		tween = GetComponent<TweenPosition>();
		// This is the rest point for every shake; call Init again if the object moves between
		// shakes.
		init_position = transform.localPosition;
	}

	void Start()
	{
		Init();
	}

	public IEnumerator ShakeStart(float time, float speed) {
		SetShakeTween(speed);
		tween.ResetToBeginning();
		tween.PlayForward();
		float counter = 0.0f;
		while(counter < time - 0.001f){
			counter += Time.deltaTime;	//経過時間
			yield return null;
		}
		// Switching to Once lets the running cycle end and the tween disable itself; with time 1
		// and speed 0.2 that is about five cycles plus the rest of the current one.
		tween.style = UITweener.Style.Once;
		while(tween.enabled){
			yield return null;
		}
	}

	//自分が持っているTweenPositionの初期設定をする
	private void SetShakeTween(float set_speed) {
		tween.from = init_position;
		//画面の振れる範囲を決める
		tween.to = init_position + shake_position;
		tween.duration = set_speed;
		tween.style = UITweener.Style.Loop;
	}
}
