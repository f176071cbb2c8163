// Plays Unity's part for a stage scene: loads it through the scene builder, runs frames, and turns
// taps, drags and button presses into what the engine would deliver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class StageHost
{
	public const float frame_time = 1f / 30f;

	static StageHost()
	{
		SceneManager.sceneLoaded += scene => StageBuilder.Build(scene.name);
	}

	public static GameManager game { get { return UnityEngine.Object.FindObjectOfType<GameManager>(); } }

	/// <summary>
	/// Loads the scene and runs it for start_time, so its opening has played.
	/// </summary>
	public static void Load(string scene_name, float start_time = 3f)
	{
		SceneManager.LoadScene(scene_name);
		Wait(start_time);
	}

	public static void Wait(float seconds)
	{
		for (float passed = 0f; passed < seconds - 1e-4f; passed += frame_time)
		{
			EngineLoop.Frame(frame_time);
		}
	}

	/// <summary>
	/// One frame with the pointer pressed where the object is, then one released.
	/// </summary>
	public static void Tap(string name)
	{
		Press(Find(name).transform.position);
		Input.button = false;
		EngineLoop.Frame(frame_time);
	}

	/// <summary>
	/// Press on the object, move the pointer by dx, dy over ten frames, release.
	/// </summary>
	public static void Drag(string name, float dx, float dy)
	{
		var start = Find(name).transform.position;
		Press(start);
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = start + new Vector3(dx * i / 10f, dy * i / 10f, 0f);
			EngineLoop.Frame(frame_time);
		}
		Input.button = false;
		EngineLoop.Frame(frame_time);
	}

	static void Press(Vector3 position)
	{
		Input.mousePosition = position;
		Input.button = true;
		EngineLoop.Frame(frame_time);
	}

	/// <summary>
	/// What a scene button or event does: a public method of a component of the object, or of the
	/// static class of that name. Arguments are converted by parameter type; an IEnumerator result
	/// runs as a coroutine. One frame follows.
	/// </summary>
	public static object Call(string target, string method, params string[] args)
	{
		var obj = EngineLoop.Find(target);
		var owners = obj != null ? obj.GetComponents<Component>().Cast<object>().ToArray() : new object[] { null };
		var type = obj == null ? typeof(GameEngine).Assembly.GetType(target) ?? throw new ArgumentException("no object or class " + target) : null;
		foreach (var owner in owners)
		{
			foreach (var candidate in (owner?.GetType() ?? type).GetMethods())
			{
				var parameters = candidate.GetParameters();
				if (candidate.Name != method || parameters.Length < args.Length || parameters.Skip(args.Length).Any(p => !p.IsOptional))
				{
					continue;
				}
				object[] values;
				try
				{
					values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
				}
				catch (InvalidCastException)
				{
					continue;
				}
				var result = candidate.Invoke(owner, values);
				if (result is IEnumerator routine)
				{
					((MonoBehaviour)owner).StartCoroutine(routine);
				}
				EngineLoop.Frame(frame_time);
				return result;
			}
		}
		throw new ArgumentException("no method " + method + " with " + args.Length + " arguments on " + target);
	}

	static object Convert(string arg, Type type)
	{
		if (type == typeof(GameObject))
		{
			return Find(arg);
		}
		return type.IsEnum ? Enum.Parse(type, arg) : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	public static GameObject Find(string name)
	{
		return EngineLoop.Find(name) ?? throw new ArgumentException("no object " + name);
	}

	/// <summary>
	/// The state a player sees.
	/// </summary>
	public static string Show()
	{
		var text = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
		var stage = game;
		if (stage == null)
		{
			return text.ToString();
		}
		var ui = stage.ui;
		var action = ui.tool.action;
		var button = action.btn_tap.activeSelf ? "tap" : action.btn_back.activeSelf ? "back" : action.btn_close.activeSelf ? "close" : "none";
		text.Append("view: " + stage.screen.now_staget + "  zoom: " + Or(stage.up_screen.now_up) + "  button: " + button + "\n");
		text.Append("fade: " + ui.fade.obj.GetComponent<UISprite>().color.a.ToString("0.00", CultureInfo.InvariantCulture)
			+ "  toolbars: top " + On(ui.tool.top.obj) + ", bottom " + On(ui.tool.bottom.obj) + ", move " + On(ui.tool.move.obj)
			+ " (left " + On(ui.tool.move.btn_left) + ", right " + On(ui.tool.move.btn_right) + ")\n");
		text.Append("items:");
		for (int i = 0; i < stage.item.item_box.Count; i++)
		{
			var slot = stage.item.item_box[i].transform;
			text.Append(" [" + i + "] " + (stage.item.box_state[i] == -1 ? "-" : slot.Find("UseItem").GetComponent<UISprite>().spriteName)
				+ (slot.Find("ItemSelect").gameObject.activeSelf ? "*" : string.Empty));
		}
		text.Append("  selected: " + Or(stage.item.item_state) + "\n");
		var portraits = new List<string>();
		foreach (var chara in ui.chara.setting)
		{
			portraits.AddRange(new[] { chara.left, chara.right, chara.center }.Where(one => one != null && one.enabled).Select(one => chara.name + " " + one.name.Split('.').Last()));
		}
		text.Append("name: " + Or(ui.tool.bottom.name_labels.text) + "  portraits: " + Or(string.Join(", ", portraits)) + "\n");
		text.Append("text: " + Or(ui.text.text_labels.text).Replace("\n", "\\n") + "\n");
		text.Append("log: " + Or(ui.log.label_log.text).Replace("\n", "\\n") + "\n");
		text.Append("panels:" + (ui.menu.obj.activeSelf ? " menu (stage " + ui.menu.st_num_10.text + ui.menu.st_num_01.text + ")" : string.Empty) + (ui.menu.hint_popup.activeSelf ? " hint-popup" : string.Empty)
			+ (ui.joint.obj.activeSelf ? " joint (stage " + ui.joint.st_num_10.text + ui.joint.st_num_01.text + ")" : string.Empty)
			+ (ui.log.obj.activeSelf ? " back-log" : string.Empty) + "\n");
		return text.ToString();
	}

	static string On(GameObject obj)
	{
		return obj.activeSelf ? "on" : "off";
	}

	static string Or(string value)
	{
		return string.IsNullOrEmpty(value) ? "-" : value;
	}
}
