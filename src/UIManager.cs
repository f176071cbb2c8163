using UnityEngine;

/// <summary>
/// Holds the UI panels. InitUI sets up the fade, toolbar, hint, menu and joint panels.
/// </summary>
public class UIManager : MonoBehaviour
{
	//****************************
	//****************************
	//******** インスペクタ ********
	//****************************
	//****************************
	public UI_Toolbar tool;
	public UI_Menu menu;
	public UI_Joint joint;
	public UI_Hint hint;
	public UI_Clear clear;
	public UI_Text text;
	public UI_Character chara;
	public UI_Fade fade;
	public UI_BackLog log;

	public GameObject blocker;

	TextEvent text_event;

	//*******************
	//*******************
	//******* 初期化 ******
	//*******************
	//*******************
	public void InitUI()
	{
		fade.Init();
		tool.Init();
		hint.Init();
		menu.Init();
		joint.Init();
	}
}
