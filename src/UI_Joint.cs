/*
 * Shows the last two decimal digits of GameEngine.stage_num, for example 27 as "2" and "7".
 */
using UnityEngine;

public class UI_Joint : MonoBehaviour
{
	public GameObject obj;
	public UILabel st_num_01;
	public UILabel st_num_10;

	public void Init() {
		int st_10 = GameEngine.stage_num / 10 % 10;
		int st_01 = GameEngine.stage_num / 1 % 10;
		st_num_10.text = st_10.ToString();
		st_num_01.text = st_01.ToString();
	}

}
