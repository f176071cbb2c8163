/*
 * Swaps the picture shown by a SpriteRenderer or UI2DSprite among the listed sprites, by name or
 * by index, and reports which one is shown. Awake caches the component and copies each sprite's
 * name into sprite_names, which stays parallel to sprite by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteController : MonoBehaviour
{
	//画像管理用のスクリプト
	//アタッチ先では番号と差し替えの名前をここから記入する

	//差し替える画像を入れる
	public List<Sprite> sprite;
	//画像の名前を入れておく
	private List<string> sprite_names = new List<string>();

	//それぞれの型を入れるため
	private SpriteRenderer unity_sprite;
	/// <summary>
	/// Can be set in the inspector, but Awake replaces it when a UI2DSprite is found and no
	/// SpriteRenderer is.
	/// </summary>
	[SerializeField] private UI2DSprite ngui_sprite;

	private void Awake() {
		if(GetComponent<SpriteRenderer>()!=null) {
			unity_sprite = GetComponent<SpriteRenderer>();
		}else if(GetComponent<UI2DSprite>()!=null) {
			ngui_sprite = GetComponent<UI2DSprite>();
		}

		//差し替える画像の名前を記録
		for(int i=0; i<sprite.Count; i++) {
			// Names are read only once here, so sprites added to the list later get no name entry.
			sprite_names.Add(sprite[i].name);
		}
	}

	//使い方 char_Image.Change("Happy");
	public void Change(string spritename) {
		//spriteが貼られてなければスキップ
		if(GetComponent<SpriteRenderer>() != null) {
			for(int i=0; i<sprite.Count; i++) {
				// The first match wins, so when names are duplicated the lower index is used.
				if(sprite_names[i] == spritename) {
					unity_sprite.sprite = sprite[i];
					return;
				}
			}
		}
		else if(GetComponent<UI2DSprite>() != null) {
			for(int i=0; i<sprite.Count; i++) {
				if(sprite_names[i] == spritename) {
					ngui_sprite.sprite2D = sprite[i];
					return;
				}
			}
		}
		Debug.Log("Error: " + spritename + " is not.");
	}
	//画像の名前でなく、番号で画像指定を行う変更。
	public void ChangeNum(int num) {
		if(GetComponent<SpriteRenderer>()!=null) {
			// Indexes directly, so a num outside the list throws ArgumentOutOfRangeException.
			unity_sprite.sprite = sprite[num];
		}else if(GetComponent<UI2DSprite>()!=null) {
			ngui_sprite.sprite2D = sprite[num];
		}
	}

	//名前だけでなく、GetComponent<Sprite>で絵だけ取得したい時は使えなくなるので注意。
	public string GetNowSprite() {
		if(GetComponent<SpriteRenderer>()!=null) {
			return unity_sprite.sprite.name;
		}else if(GetComponent<UI2DSprite>()!=null) {
			return ngui_sprite.sprite2D.name;
		}
		return string.Empty;
	}

	//現在の画像の番号を返す
	// -1の時はリストに存在しなかった場合
	public int GetNowSpriteNum() {
		if(GetComponent<SpriteRenderer>()!=null) {
			for(int i=0; i<sprite.Count; i++) {
				// Matches by name and returns the first index whose name equals the shown
				// sprite's, or -1 if none does.
				if(sprite_names[i] == unity_sprite.sprite.name) {
					return i;
				}
			}
		}
		else if(GetComponent<UI2DSprite>()!=null) {
			for(int i=0; i<sprite.Count; i++) {
				if(sprite_names[i] == ngui_sprite.sprite2D.name) {
					return i;
				}
			}
		}
		return -1;
	}
}
