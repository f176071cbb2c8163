/*
 * Shows, hides and highlights character portraits held in the setting list. Each entry gives
 * optional left, right and center sprites, a name and a SelectCharacter tag. CharacterShow enables
 * one sprite of the entry matching a tag and calls CharacterSpot. CharacterSpot dims every sprite
 * to half alpha, then restores full alpha on the first matching entry. CharacterHide disables
 * sprites by side across all entries, and CharacterName looks up the name by tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Character : MonoBehaviour
{
	//キャラクター構造体
	[System.Serializable]
	public struct Character
	{
		public UI2DSprite left;
		public UI2DSprite right;
		public UI2DSprite center;
		//キャラネーム
		public string name;
		//キャラのタグリスト
		public SelectCharacter tag;
	}

	//キャラ設定
	public List<Character> setting;

	/// <summary>
	/// キャラクター表示
	/// </summary>
	/// <param name="tag_name">Tag_name.</param>
	/// <param name="situation">Situation.TextOnly, Left, Right, Center.</param>
	public void CharacterShow(SelectCharacter tag_name,string situation)
	{
		// Entries are scanned in order. "TextOnly" stops at the first match without showing
		// anything. An unknown situation string, or a null sprite for the requested side, lets the
		// loop go on to later entries.
		for(int i=0;i<setting.Count;i++) {
			if(setting[i].tag==tag_name){
				if(situation=="TextOnly")break;
				if(situation=="Left")
				{
					if(setting[i].left!=null){setting[i].left.enabled=true;
						CharacterSpot(tag_name);break;}
				}
				if(situation=="Right")
				{
					if(setting[i].right!=null){setting[i].right.enabled=true;
						CharacterSpot(tag_name);break;}
				}
				if(situation=="Center")
				{
					if(setting[i].center!=null){setting[i].center.enabled=true;
						CharacterSpot(tag_name);}
				}
			}
		}
	}

	/// <summary>
	/// 立ち絵を隠す
	/// </summary>
	/// <param name="tag_name">Tag_name.all,left,right,center.</param>
	public void CharacterHide(string tag_name)
	{
		for(int i=0;i<setting.Count;i++) {
			if(setting[i].left!=null){
				if(tag_name=="all" || tag_name=="left"){setting[i].left.enabled=false;}
			}
			if(setting[i].right!=null){
				if(tag_name=="all" || tag_name=="right"){setting[i].right.enabled=false;}
			}
			if(setting[i].center!=null){
				if(tag_name=="all" || tag_name=="center"){setting[i].center.enabled=false;}
			}
		}
	}

	/// <summary>
	/// 立ち絵にスポットを当てる
	/// </summary>
	/// <param name="tag_name">Tag_name.</param>
	public void CharacterSpot(SelectCharacter tag_name)
	{
		// The first pass dims every sprite to alpha 0.5, whether it is shown or hidden. The second
		// pass restores alpha 1 only on the first entry with the tag, so the other characters stay
		// dimmed.
		for(int i=0;i<setting.Count;i++) {
			
			if(setting[i].left!=null){
				setting[i].left.color=new Color(1f,1f,1f,0.5f);
			}
			if(setting[i].right!=null){
				setting[i].right.color=new Color(1f,1f,1f,0.5f);
			}
			if(setting[i].center!=null){
				setting[i].center.color=new Color(1f,1f,1f,0.5f);
			}
		}

		for(int i=0;i<setting.Count;i++) {
			if(setting[i].tag==tag_name){
				if(setting[i].left!=null){
					setting[i].left.color=new Color(1f,1f,1f,1f);
				}
				if(setting[i].right!=null){
					setting[i].right.color=new Color(1f,1f,1f,1f);
				}
				if(setting[i].center!=null){
					setting[i].center.color=new Color(1f,1f,1f,1f);}
				break;}
		}
	}
	/// <summary>
	/// タグに対応したキャラ名を返す
	/// </summary>
	/// <returns>The name.</returns>
	/// <param name="tag_name">Tag_name.</param>
	public string CharacterName(SelectCharacter tag_name)
	{
		for(int i=0;i<setting.Count;i++) {
			if(setting[i].tag==tag_name){
				return setting[i].name;}
		}
		// A tag with no matching entry yields an empty string rather than null.
		return string.Empty;
	}
}
