/*
 * Drags this object so it follows the mouse on a plane at the object's own screen depth,
 * optionally keeping its local position inside a box. OnMouseDown records that depth and the
 * offset between the object and the pointer's world point. OnMouseDrag reuses both every frame, so
 * the object keeps the same offset from the cursor instead of jumping its pivot onto it. With
 * limit_on set, each axis takes the new value only while its local coordinate is within the limits
 * plus a 0.01 margin, and OverReset then clamps any overshoot.
 */
using UnityEngine;

public class Drug : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;

	void OnMouseDown()
	{
		screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);

		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

		Vector3 m_CurPosition = (Camera.main.ScreenToWorldPoint (curScreenPoint) + offset);

		// If local x is already past limit_max.x+0.01, x stays frozen this frame even when the
		// pointer moves back inward. OverReset clamps it to exactly the limit, which is inside the
		// margin, so the axis can move again next frame.
		if(limit_on){
		if(transform.localPosition.x<=limit_max.x+0.01f)
		{
			if(transform.localPosition.x>=limit_min.x-0.01f){
				transform.position=new Vector3(m_CurPosition.x,transform.position.y,transform.position.z);
			}
		}
		if(transform.localPosition.y<=limit_max.y+0.01f)
		{
			if(transform.localPosition.y>=limit_min.y-0.01f){
				transform.position=new Vector3(transform.position.x,m_CurPosition.y,transform.position.z);
			}
		}if(transform.localPosition.z<=limit_max.z+0.01f)
		{
			if(transform.localPosition.z>=limit_min.z-0.01f){
				transform.position=new Vector3(transform.position.x,transform.position.y,m_CurPosition.z);
			}
		}
		OverReset();
		}else{transform.position = m_CurPosition;}
	}

	//制限がオンならば毎回実行する
	void OverReset(){
		// Clamps each local axis into [limit_min, limit_max]. For example, with limit_max.x 2, a
		// local x of 2.3 becomes 2. Local coordinates are compared, so the box is in the parent's
		// space.
		if(transform.localPosition.x>limit_max.x){
			transform.localPosition=new Vector3(limit_max.x,transform.localPosition.y,transform.localPosition.z);
		}
		if(transform.localPosition.x<limit_min.x){
			transform.localPosition=new Vector3(limit_min.x,transform.localPosition.y,transform.localPosition.z);
		}
		if(transform.localPosition.y>limit_max.y){
			transform.localPosition=new Vector3(transform.localPosition.x,limit_max.y,transform.localPosition.z);
		}
		if(transform.localPosition.y<limit_min.y){
			transform.localPosition=new Vector3(transform.localPosition.x,limit_min.y,transform.localPosition.z);
		}
		if(transform.localPosition.z>limit_max.z){
			transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,limit_max.z);
		}
		if(transform.localPosition.z<limit_min.z){
			transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,limit_min.z);
		}
	}
	//オブジェクト内の移動
	public bool limit_on;
	public Vector3 limit_min;
	public Vector3 limit_max;

}
