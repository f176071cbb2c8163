using UnityEngine;

public class DrugRoll : MonoBehaviour {

	//マウスの座標
	private Vector3 screenPoint;
	//オブジェクトの座標
	private Vector3 offset;
	//移動できる座標軸
	public enum Coordinate{X,Y,None}
	public Coordinate Select_Axis;
	//ローラーオブジェを取得する
	public GameObject roll_obj;
	//rollの移動係数
	public float move_speed;

	//テスト変数
	[SerializeField] float test_x;
	[SerializeField] float test_y;
	//マウスが押されたとき
	void OnMouseDown()
	{
		//マウスの座標取得
		screenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		//掴んだオブジェクトの座標取得
		offset= roll_obj.transform.localEulerAngles;

		// With None, each press turns the roll 30 degrees about z and zeroes x and y. Dragging
		// does nothing in this mode.
		if (Select_Axis == Coordinate.None) {
			float ca= roll_obj.transform.eulerAngles.z;
			roll_obj.transform.eulerAngles=new Vector3(0,0,ca-30);
		}
	}
	//ドラッグ中
	void OnMouseDrag()
	{
		//マウスの現在座標を取得
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x,Input.mousePosition.y,screenPoint.z);
		//実行時と現在の座標の差をとる
		Vector3	m_CurPosition = curScreenPoint-screenPoint;
		screenPoint = curScreenPoint;
		//ヒット判定
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit=new RaycastHit();
		// Rotation applies only while the pointer's ray hits a collider tagged "Touch". The delta
		// is measured from the last frame, so 10 pixels with move_speed 0.5 rotates 5 degrees in
		// all.
		if(Physics.Raycast(ray,out hit,Mathf.Infinity)){
			if(hit.collider.tag=="Touch"){
		//移動する
		if (Select_Axis == Coordinate.X) {
		
			roll_obj.transform.Rotate (m_CurPosition.x*move_speed, 0, 0);
		}else if (Select_Axis == Coordinate.Y) {
		
			roll_obj.transform.Rotate (0,m_CurPosition.y*move_speed,0);
		}

		}
		}

	}
}
