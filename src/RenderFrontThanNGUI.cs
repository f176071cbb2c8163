/*
 * Sets the render queue of this object's material and of each direct child's material to rQueue
 * once, in Start; grandchildren are left alone.
 */
using UnityEngine;

public class RenderFrontThanNGUI : MonoBehaviour
{
	//NGUIの描画範囲であるQueue3000よりも手前に描画するために使用
	//RenderFrontThanNGUI, RenderBackThanNGUI
	//アタッチ先としては、背景やボードなど

	//描画範囲の設定
	[SerializeField] private int rQueue = 4000;

	private void Start () {
		//myself
		GetComponent<Renderer>().material.renderQueue = rQueue;

		//子供たち
		Transform t = transform;
		for(int i=0; i<t.childCount; i++) {
			// Every direct child needs a Renderer here; reading .material gives each renderer its
			// own material instance, so the shared asset keeps its queue.
			t.GetChild(i).gameObject.GetComponent<Renderer>().material.renderQueue = rQueue;
		}
	}
}
