/*
 * Shows or hides a backlog panel and resizes its label's height to fit the text, recomputing only
 * on frames where the text differs from the last one seen.
 */
using UnityEngine;

public class UI_BackLog : MonoBehaviour {

	public GameObject obj;
	public UILabel label_log;
	public GameObject close;
  private string beforeText = string.Empty;
  
  void Update()
  {
    if (label_log.text != beforeText)
    {
      ResizeHeight();
      beforeText = label_log.text;
    }
  }
  
  private void ResizeHeight()
  {
    int lineCount =1;
    int length = 0;
    // Characters per line, truncated: width 300, fontSize 28, spacingX 2 gives 10, so an 11th
    // character starts a new line.
    int limit = label_log.width/(label_log.fontSize + label_log.spacingX);
    string temp = label_log.text;
    for (int i = 0; i < temp.Length; ++i)
    {
      var c = temp[i];
      if(c == '\n')
      {
        length = 0;
        lineCount++;
      }
      else
      {
        length++;
        if (length >= limit)
        {
          length = 0;
          lineCount++;
        }
      }
    }
    label_log.height = (label_log.fontSize + label_log.spacingY) * lineCount;
  }
  
	public void BackLogActive(bool enable)
	{
		obj.SetActive(enable);
	}
}
