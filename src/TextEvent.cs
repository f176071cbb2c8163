using System.Collections.Generic;

/// <summary>
/// One dialogue event of the stage text. Every event ends with a System line, because TextRun
/// looks one line ahead.
/// </summary>
[System.Serializable]
public class TextEvent
{
	public string event_name;
	public bool text_log;
	public List<TextParameter> parameters = new List<TextParameter>();
}

/// <summary>
/// One line: its text, the speaker and how the portraits stand, and its markup tags.
/// </summary>
[System.Serializable]
public class TextParameter
{
	public string text;
	public SelectCharacter character;
	public SelectSituation situation;
	public List<TextTag> tags = new List<TextTag>();
}

/// <summary>
/// target is the words the tag wraps ("find/change" for words inside a longer phrase). tag_code is
/// markup such as "[ff0000]" or "[w0.3]", or a gimmick name when it has no "[".
/// </summary>
[System.Serializable]
public class TextTag
{
	public string target;
	public string tag_code;
}

public enum SelectCharacter
{
	System,
	Event,
	Unknown,
	Girl,
	Owner,
}

public enum SelectSituation
{
	TextOnly,
	Single_Left,
	Single_Right,
	Single_Center,
	Multi_Left,
	Multi_Right,
	Multi_Center,
}
