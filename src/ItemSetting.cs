using System.Collections.Generic;

/// <summary>
/// The item table: data[n] is item n, and its sprite_name is also the name of its zoom view.
/// </summary>
[System.Serializable]
public class ItemSetting
{
	public List<ItemData> data = new List<ItemData>();

	[System.Serializable]
	public class ItemData
	{
		public string sprite_name;
	}
}
