/*
 * Holds three object references set in the Inspector and has no behaviour of its own.
 */
using UnityEngine;

public class UI_Clear : MonoBehaviour {

	public GameObject obj;
	public GameObject bases;
	public GameObject btn_clear;

}
