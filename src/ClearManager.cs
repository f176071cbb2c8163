/*
 * Tracks per-stage chapter progress in PlayerPrefs and reports stage clears to a server. StageSave
 * bumps a chapter counter shared by two stage numbers, StageReset zeroes all five counters, and
 * ServerSend reads those counters to build the single "clearstage" value it posts. Because
 * ServerSend reads the stored chapter, calling StageSave first changes the number it sends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ActTransmission;

public class ClearManager : MonoBehaviour {
	
	/// <summary>
	/// Maps the current stage to one of five chapter keys, and each key serves two stages, so stage
	/// 1 and stage 26 both advance "Stage1_Chapter"; other stage numbers save nothing.
	/// </summary>
	public void StageSave(){
		//1つ目のステージ
		if( GameEngine.stage_num == 1 || GameEngine.stage_num == 26) {
			// A missing key reads as 0, so the first clear of stage 6 stores 1.
			int num = PlayerPrefs.GetInt("Stage1_Chapter", 0);//チャプターのキーを設定。デフォルトはチャプター0
			// The counter stops once it reaches 6, so repeated clears leave it at 6.
			if( num != 6 ) { PlayerPrefs.SetInt("Stage1_Chapter", num + 1); }}
		//2つ目のステージ
		else if( GameEngine.stage_num == 6 || GameEngine.stage_num == 27) {
			int num = PlayerPrefs.GetInt("Stage6_Chapter", 0);//チャプターのキーを設定。デフォルトはチャプター0
			if( num != 6 ) { PlayerPrefs.SetInt("Stage6_Chapter", num + 1); }}
		//3つ目のステージ
		else if( GameEngine.stage_num == 11 || GameEngine.stage_num == 28) {
			int num = PlayerPrefs.GetInt("Stage11_Chapter", 0);//チャプターのキーを設定。デフォルトはチャプター0
			if( num != 6 ) { PlayerPrefs.SetInt("Stage11_Chapter", num + 1); }}
		//4つ目のステージ
		else if( GameEngine.stage_num == 16 || GameEngine.stage_num == 29) {
			int num = PlayerPrefs.GetInt("Stage16_Chapter", 0);//チャプターのキーを設定。デフォルトはチャプター0
			if( num != 6 ) { PlayerPrefs.SetInt("Stage16_Chapter", num + 1); }}
		//5つ目のステージ
		else if( GameEngine.stage_num == 21 || GameEngine.stage_num == 30) {
			int num = PlayerPrefs.GetInt("Stage21_Chapter", 0);//チャプターのキーを設定。デフォルトはチャプター0
			if( num != 6 ) { PlayerPrefs.SetInt("Stage21_Chapter", num + 1); }}
	}
	
	//セーブデータを初期化
	public void StageReset(){
		// Sets the same five keys that StageSave writes back to chapter 0.
		PlayerPrefs.SetInt("Stage1_Chapter", 0);
		PlayerPrefs.SetInt("Stage6_Chapter", 0);
		PlayerPrefs.SetInt("Stage11_Chapter", 0);
		PlayerPrefs.SetInt("Stage16_Chapter", 0);
		PlayerPrefs.SetInt("Stage21_Chapter", 0);
	}


	/// <summary>
	/// Coroutine that must be run with StartCoroutine, since it yields on a nested coroutine
	/// started on this component.
	/// </summary>
	public IEnumerator ServerSend(){
		// Any stage number not matched below is sent as 0.
		ActTransmission.PostData clearstage = new ActTransmission.PostData("clearstage",0);//転送します(Dataはdefaultに)
		//1つ目
		if( GameEngine.stage_num == 1)
		{
			// Sends the stage number plus its saved chapter, so stage 1 with chapter 3 sends 4.
			clearstage = new ActTransmission.PostData("clearstage", GameEngine.stage_num +  PlayerPrefs.GetInt("Stage"+GameEngine.stage_num+"_Chapter", 0));//転送します
		}
		//2つ目
		else if( GameEngine.stage_num == 6)
		{
			clearstage = new ActTransmission.PostData("clearstage", GameEngine.stage_num +  PlayerPrefs.GetInt("Stage"+GameEngine.stage_num+"_Chapter", 0));//転送します
		}
		//3つ目
		else if( GameEngine.stage_num == 11)
		{
			clearstage = new ActTransmission.PostData("clearstage", GameEngine.stage_num +  PlayerPrefs.GetInt("Stage"+GameEngine.stage_num+"_Chapter", 0));//転送します
		}
		//4つ目
		else if( GameEngine.stage_num == 16)
		{
			clearstage = new ActTransmission.PostData("clearstage", GameEngine.stage_num +  PlayerPrefs.GetInt("Stage"+GameEngine.stage_num+"_Chapter", 0));//転送します
		}
		//5つ目
		else if( GameEngine.stage_num == 21)
		{
			clearstage = new ActTransmission.PostData("clearstage", GameEngine.stage_num +  PlayerPrefs.GetInt("Stage"+GameEngine.stage_num+"_Chapter", 0));//転送します
		}
		else if(GameEngine.stage_num == 26)
		{
			// Stages 26 to 30 send their own number and ignore the chapter counters.
			clearstage = new ActTransmission.PostData("clearstage", 26);//転送します
		}
		else if(GameEngine.stage_num == 27)
		{
			clearstage = new ActTransmission.PostData("clearstage", 27);//転送します
		}
		else if(GameEngine.stage_num == 28)
		{
			clearstage = new ActTransmission.PostData("clearstage", 28);//転送します
		}
		else if(GameEngine.stage_num == 29)
		{
			clearstage = new ActTransmission.PostData("clearstage", 29);//転送します
		}
		else if(GameEngine.stage_num == 30)
		{
			clearstage = new ActTransmission.PostData("clearstage", 30);//転送します
		}
		//サーバーに送信
		yield return StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, new ActTransmission.PostData[]{ clearstage }));
		yield return null;
	}
}
