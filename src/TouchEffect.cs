/*
 * On each left click, or a touch reported as one, moves the effect object to the pointer's world
 * position and restarts its particles.
 */
using UnityEngine;


public class TouchEffect : MonoBehaviour
{
	//エフェクトが出るカメラ
	public Camera camera;
	//表示するエフェクト
	public GameObject effect;

	private void Update () {
		//タッチやクリックしているとき
		if(Input.GetMouseButtonDown(0)) {
			//クリックした場所にエフェクトを表示する
			effect.transform.position = camera.ScreenToWorldPoint(Input.mousePosition);
			EffectParticle();
		}
	}

	//エフェクトを出す。
	private void EffectParticle() {
		// Clearing before Play restarts the effect from empty instead of adding to particles still
		// alive.
		effect.GetComponent<ParticleSystem>().Clear();
		effect.GetComponent<ParticleSystem>().Play();
	}
}
