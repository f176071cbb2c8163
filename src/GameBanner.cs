/*
 * Banner ad manager whose more-apps display is overridden with an empty body.
 */
using UnityEngine;

public class GameBanner : AdManager
{
	public override void MoreAppShow()
	{
	}
}
