/*
 * Rotates drag_target while the mouse drags over this object, adding up mouse axis input into
 * pitch and yaw angles that are scaled by speed.
 */
using UnityEngine;

public class DrugObjectRotation : MonoBehaviour {

	//回したいオブジェクト
	public GameObject drag_target;
	//回す速さ
	public float speed;

	private float x;
	private float y;
	void OnMouseDrag()
	{
		x -= Input.GetAxis("Mouse X");
		y += Input.GetAxis ("Mouse Y");
		drag_target.transform.localRotation = Quaternion.Euler (y * speed, x * speed, 0);
	}
}
