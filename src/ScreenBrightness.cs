/*
 * Reads and sets screen brightness through static calls on an Android Java class, which is created
 * once on first use of this class; when it is null, setting does nothing and reading returns -1.
 */
using UnityEngine;

public class ScreenBrightness {
 
	// Android用Javaクラス
	static AndroidJavaObject androidJavaObject;

	//ライブラリ読み込み
	static ScreenBrightness() {
		androidJavaObject = new AndroidJavaObject("jp.actkey.screenbrightness.lib.ScreenBrightness");
	}

	//画面の明るさの変更
	public static void SetBrightness(float val) {
		if(androidJavaObject != null) {
			androidJavaObject.CallStatic("setBrightness", val);
		}
	}
	//画面の明るさの取得
	public static float GetBrightness() {
		if(androidJavaObject != null) {
			return androidJavaObject.CallStatic<float>("getBrightness");
		}
		return -1;
	}

}
