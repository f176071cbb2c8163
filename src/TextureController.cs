using UnityEngine;
using System.Collections.Generic;

public class TextureController : MonoBehaviour
{
	//画像管理用のスクリプト
	//アタッチ先では番号と差し替えの名前をここから記入する

	//差し替える画像を入れる。
	public List<Texture> change_textures;	//差し替える画像
	//画像の名前を入れておく
	private List<string> texture_names = new List<string>();
	//画像の差し替え先のマテリアルを入れる。
	public Material myself;		//自分のマテリアル

	private void Awake() {
		//差し替える画像の名前を記録
		for(int i=0; i<change_textures.Count; i++) {
			// Names are taken once in Awake; later edits to change_textures are not reflected in
			// texture_names.
			texture_names.Add(change_textures[i].name);
		}
	}

	//使い方 char_Image.Change("Happy");
	public void Change(string spritename) {
		for(int i=0; i<change_textures.Count; i++) {
			if( texture_names[i] == spritename ) {
				// Setting mainTexture on a shared material changes every renderer that uses it.
				myself.mainTexture = change_textures[i];
				return;
			}
		}
		Debug.Log("Error: " + spritename + " is not.");
	}
	//画像の名前でなく、番号で画像指定を行う変更。
	public void ChangeNum(int num) {
		// num must be a valid index into change_textures.
		myself.mainTexture = change_textures[num];
	}

	//名前だけでなく、GetComponent<Sprite>で絵だけ取得したい時は使えなくなるので注意。
	public string GetNowSprite() {
		return myself.mainTexture.name;
	}

	//現在の画像の番号を返す
	// -1の時はリストに存在しなかった場合
	public int GetNowSpriteNum() {
		for(int i=0; i<change_textures.Count; i++) {
			// Returns -1 when the current texture was set from outside this list.
			if(texture_names[i] == myself.mainTexture.name) {
				return i;
			}
		}
		return -1;
	}
}
