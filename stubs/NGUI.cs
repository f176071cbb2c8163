// Stand-in for the NGUI widgets and tweens the scripts use. Widgets keep their values; a tween is
// idle until played, moves its value each frame over `duration`, and a Once tween stops at its end.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 20;
	public int spacingX;
	public int spacingY;
}

public class UISpriteData
{
	public string name;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;

	public UISpriteData GetAtlasSprite()
	{
		// This stub always returns data named after spriteName. NGUI looks the name up in the
		// atlas and gives null when there is no atlas or no such sprite.
		return new UISpriteData { name = spriteName };
	}
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		/// <summary>
		/// NGUI's Style also has PingPong, which this stub lacks.
		/// </summary>
		Once,
		Loop,
	}

	public Style style = Style.Once;
	public float duration = 1f;
	float factor;

	protected UITweener()
	{
		enabled = false;
	}

	public void ResetToBeginning()
	{
		factor = 0f;
		Sample(0f);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	void Update()
	{
		factor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (style == Style.Loop)
		{
			factor = Mathf.Repeat(factor, 1f);
		}
		else if (factor >= 1f)
		{
			factor = 1f;
			enabled = false;
		}
		Sample(factor);
	}

	protected abstract void Sample(float t);

	/// <summary>
	/// The colour a tween works on: the object's SpriteRenderer, else its widget.
	/// </summary>
	protected Color target_color
	{
		get
		{
			var sprite = GetComponent<SpriteRenderer>();
			var widget = GetComponent<UIWidget>();
			return sprite != null ? sprite.color : widget != null ? widget.color : Color.white;
		}
		set
		{
			var sprite = GetComponent<SpriteRenderer>();
			var widget = GetComponent<UIWidget>();
			if (sprite != null)
			{
				sprite.color = value;
			}
			else if (widget != null)
			{
				widget.color = value;
			}
		}
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float t)
	{
		target_color = Color.Lerp(from, to, t);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 0f;
	public float to = 1f;

	protected override void Sample(float t)
	{
		var color = target_color;
		color.a = from + (to - from) * t;
		target_color = color;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t)
	{
		transform.localPosition = Vector3.Lerp(from, to, t);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t)
	{
		transform.localEulerAngles = Vector3.Lerp(from, to, t);
	}
}
