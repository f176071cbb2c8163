// Builds a stage scene the way Unity's loader would: the manager and every object its serialized
// fields name, as blank placeholders carrying the components the scripts ask of them, with the
// keypads and the dial wired to the manager. No game rule lives here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.Events;

public static class StageBuilder
{
	/// <summary>
	/// Placeholders that start hidden, as the scene has them.
	/// </summary>
	static readonly HashSet<string> hidden = new HashSet<string>
	{
		"up_dish", "chocoWater_01", "fauset_handle", "shelfright_door_01_1", "shelfright_door_02_1",
		"shelfleft_door_01_1", "shelfleft_door_02_0", "shelfleft_door_02_1", "btn_choco_enter_1", "up_board_choco_01_1",
		"heart_choco_01", "Box_Choco_4", "Box_Choco_7", "chocobox_top", "pot_01_2", "pot_01_3", "key_01_0", "key_01_1",
		"scale_choco_0", "scale_choco_1", "scale_num", "up_key_hole_0", "up_key_hole_1", "up_suitcase_open",
		"refrige_door_01_0", "refrige_door_01_1", "refrige_door_02_1", "fridge_mold_01", "fridge_mold_02",
		"kitchen_oven_1", "kitchen_oven_2", "oven_sponge_01", "oven_sponge_02", "bear_sponge_03_2", "register_screen",
		"screen_choco_off_0", "screen_choco_off_1", "screen_choco_off_2", "screen_choco_off_3", "clear_sign",
		"error_sign", "kitchen_register_1", "up_register_open", "ending", "btn_alpha_on_0", "btn_alpha_on_1",
		"menu.obj", "menu.hint_popup", "joint.obj", "log.obj", "tool.action.btn_tap", "tool.action.btn_back",
		"tool.action.btn_close", "screen.blocker", "ui.blocker",
	};

	/// <summary>
	/// Placeholders whose collider starts off until the puzzle before them is solved.
	/// </summary>
	static readonly HashSet<string> untouchable = new HashSet<string>
	{
		"St04_Btn_Alpha_1", "St04_Btn_Alpha_2", "St04_Btn_Alpha_3", "St04_Btn_Alpha_4", "Box_Choco_1", "Box_Choco_2",
		"Box_Choco_3", "Box_Choco_4", "Box_Choco_5", "Box_Choco_6", "Box_Choco_7", "Box_Choco_8", "Box_Choco_9",
		"up_suitcase_1", "fridge_mold_01", "scale_choco_1",
	};

	/// <summary>
	/// Array and list lengths; other arrays of objects hold two, other lists nothing.
	/// </summary>
	static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
	{
		["up_shelf_btn"] = 3, ["chocobox_choco"] = 9, ["pot_01"] = 4, ["up_key_hole"] = 3, ["up_suitcase"] = 3,
		["up_suitcase_dial"] = 3, ["btn_alpha"] = 4, ["kitchen_oven"] = 3, ["bear_sponge_03"] = 3,
		["screen_choco_on"] = 4, ["screen_choco_off"] = 4, ["ending_sprite"] = 3, ["shelf_input_screw"] = 4,
		["sponge_01"] = 1, ["display_num"] = 4, ["input_objs"] = 3, ["change_sprt"] = 0, ["item_box"] = 8,
		["screen_set"] = 4, ["change_textures"] = 2,
	};

	/// <summary>
	/// The zoom views other than the items' own.
	/// </summary>
	static readonly string[] rooms = { "Common_Refrige", "Common_Suitcase", "Common_Register_02" };

	/// <summary>
	/// The manager being built. Value hands it to every GameEngine-typed field, and Dress reads it
	/// for the ui and up_screen placeholders, so it must be set before the first Fill.
	/// </summary>
	static GameManager manager;
	/// <summary>
	/// Loaded once per Build. The ItemManager placeholder gets it, and up_screen adds one zoom view
	/// per item sprite name.
	/// </summary>
	static ItemSetting item_setting;
	/// <summary>
	/// Counts placeholders to spread them out: the n-th room placeholder sits at x = 3 × n, so the
	/// third is at x 6. Build resets it, so positions repeat from one build to the next.
	/// </summary>
	static int placed;

	/// <summary>
	/// Builds Stage01 (Manager01) or Stage04 (Manager04); any other scene is left empty.
	/// </summary>
	public static GameManager Build(string scene_name)
	{
		// Only these two scene names build anything, and the manager type comes from the name.
		var type = scene_name == "Stage01" ? typeof(Manager01) : scene_name == "Stage04" ? typeof(Manager04) : null;
		if (type == null)
		{
			return null;
		}
		placed = 0;
		item_setting = Load<ItemSetting>("ItemSetting.json");
		manager = (GameManager)new GameObject(type.Name).AddComponent(type);
		// This is set before Fill, which keeps a non-empty list as it is. An empty list from the
		// file would be replaced by a new empty one.
		manager.stage_text = Load<List<TextEvent>>("StageText.json");
		// The manager is its own owner, so Dress treats its declared fields as room objects, and
		// the empty prefix leaves their names as the bare field names.
		Fill(manager, string.Empty, manager);

		// Each scene-wide behaviour gets an object named after its type, stacked down the y axis
		// at −100 per count, clear of the room row at y 0. Its fields are named with the type as
		// prefix, for example TouchEffect.effect.
		foreach (var one in new[] { typeof(AudioController), typeof(GameBanner), typeof(GameInterstatial), typeof(Drug),
			typeof(DrugObjectRotation), typeof(DrugRoll), typeof(ShakeScreen), typeof(UI_Color), typeof(TextureController),
			typeof(RenderFrontThanNGUI), typeof(TouchEffect), typeof(Review), typeof(PointManager) })
		{
			var obj = new GameObject(one.Name);
			obj.transform.position = new Vector3(0f, -100f * placed++, 0f);
			var extra = obj.AddComponent(one);
			Fill(extra, one.Name + ".", extra);
		}
		// These are the tuning values the scene would carry. DrugRoll is tagged Touch, and the
		// three drag objects get a 50 by 50 collider to be grabbed by.
		var roll = EngineLoop.Find("DrugRoll");
		roll.tag = "Touch";
		roll.GetComponent<DrugRoll>().move_speed = 1f;
		foreach (var name in new[] { "Drug", "DrugObjectRotation", "DrugRoll" })
		{
			EngineLoop.Find(name).AddComponent<Collider>().size = new Vector3(50f, 50f, 1f);
		}
		var drug = EngineLoop.Find("Drug").GetComponent<Drug>();
		drug.limit_on = true;
		// Drug may move 20 units each way from where it stands. A drag of 300, −300 therefore
		// stops at limit_max.x and limit_min.y.
		drug.limit_min = drug.transform.position - new Vector3(20f, 20f, 0f);
		drug.limit_max = drug.transform.position + new Vector3(20f, 20f, 0f);
		EngineLoop.Find("GameInterstatial").GetComponent<GameInterstatial>().InterstitialType
			= AdInterstitialType.Nend | AdInterstitialType.Imobile | AdInterstitialType.Zucks;
		EngineLoop.Find("DrugObjectRotation").GetComponent<DrugObjectRotation>().speed = 1f;
		EngineLoop.Find("ShakeScreen").GetComponent<ShakeScreen>().shake_position = new Vector3(5f, 0f, 0f);
		var front = EngineLoop.Find("RenderFrontThanNGUI");
		front.AddComponent<SpriteRenderer>();
		// The object and its child both need a renderer, because RenderFrontThanNGUI is checked on
		// the object and on GetChild(0). Fill makes no child, so the child is made here.
		Child(front, "RenderFrontThanNGUI.child").AddComponent<SpriteRenderer>();

		if (manager is Manager01 stage01)
		{
			// Each keypad gets its code, its length and whether it checks itself at the last
			// digit. Its private clear and ng events then call the manager's handlers.
			Wire(stage01.st02_tenkey, "0110", 4, false, stage01.BtnChoco_01Clear, stage01.BtnChoco_01Ng);
			Wire(stage01.st04_tenkey, "2031", 4, true, stage01.ShelfInputClear, null);
			Wire(stage01.st05_tenkey, "3120", 4, true, stage01.ScreenChocoClear, stage01.ScreenChocoError);
			Listen(stage01.suidcase_dial, "clear", stage01.Dial_Clear);
			stage01.suidcase_dial.answer_text = "123";
			stage01.suidcase_dial.input_max = 10;
			stage01.answer_position = "012345678";
			// Slot i shows chocolate i, but the first two are swapped.
			for (int i = 0; i < stage01.chocobox_choco.Length; i++)
			{
				// Each Box_Choco placeholder holds nine sprites from Sprites, so index i, or its
				// swap, is always in range. For example, slot 0 shows sprite 1 and slot 2 shows
				// sprite 2.
				stage01.chocobox_choco[i].GetComponent<SpriteRenderer>().sprite
					= stage01.chocobox_choco[i].GetComponent<SpriteController>().sprite[i < 2 ? 1 - i : i];
			}
		}
		else if (manager is Manager04 stage04)
		{
			// Stage04's keypad has no ng handler, so a wrong code calls nothing on the manager.
			Wire(stage04.st04_tenkey, "2031", 4, true, stage04.ShelfInput, null);
			for (int i = 0; i < 4; i++)
			{
				// These are St04_Btn_Alpha_1 to _4 on the first view, at local x 3, 6, 9 and 12.
				// They need manager.screen to be filled already.
				Room(manager.screen.screen_set[0], "St04_Btn_Alpha_" + (i + 1), i + 1);
			}
		}
		return manager;
	}

	static T Load<T>(string file)
	{
		// IncludeFields lets public fields be read, which System.Text.Json skips by default. The
		// converter lets enum values be given by name.
		var options = new JsonSerializerOptions { IncludeFields = true };
		options.Converters.Add(new JsonStringEnumConverter());
		// Files come from the Data folder beside the built program, not the working folder. A
		// missing file throws.
		return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)), options);
	}

	static void Wire(Gimmic_Tenkey tenkey, string answer, int input_max, bool autocheck, UnityAction clear, UnityAction ng)
	{
		tenkey.answer_text = answer;
		tenkey.input_max = input_max;
		tenkey.autocheck = autocheck;
		Listen(tenkey, "clear", clear);
		// A null action adds no listener, which is how st04 goes without an ng handler.
		Listen(tenkey, "ng", ng);
	}

	static void Listen(MonoBehaviour target, string field, UnityAction call)
	{
		if (call != null)
		{
			// The events are private instance fields, so they are read by reflection. A field name
			// that does not exist makes GetField return null, and this line throws.
			var unity_event = (UnityEvent)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
			unity_event.AddListener(call);
		}
	}

	/// <summary>
	/// A room object on a view, tappable.
	/// </summary>
	static void Room(GameObject screen, string name, int slot)
	{
		var obj = Child(screen, name);
		// Slot 0 sits on the view's own position, and each further slot is 3 units to the right.
		obj.transform.localPosition = new Vector3(3f * slot, 0f, 0f);
		obj.AddComponent<SpriteRenderer>();
		obj.AddComponent<Collider>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Sets every serialized field that the scene would set and the script left empty.
	/// </summary>
	static void Fill(object target, string prefix, Component owner)
	{
		// The loop walks from the runtime type up to, but not including, MonoBehaviour, so
		// inherited serialized fields are filled too. For a boxed struct it ends when BaseType
		// runs out. DeclaredOnly keeps each field to one visit.
		for (var type = target.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Unity serializes public fields and fields marked SerializeField, so only those
				// get scene values. Static fields are excluded by BindingFlags.Instance.
				if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
				{
					// Index −1 marks a plain field rather than an array element.
					field.SetValue(target, Value(field.FieldType, field.GetValue(target), prefix, field.Name, -1, owner));
				}
			}
		}
	}

	static object Value(Type type, object current, string prefix, string field, int index, Component owner)
	{
		// The prefix "suidcase_dial.", field input_objs and index 0 give
		// "suidcase_dial.input_objs_0", which the dial test looks up.
		var name = Name(prefix, field, index);
		if (type == typeof(string))
		{
			return current ?? string.Empty;
		}
		if (type == typeof(UnityEvent))
		{
			return current ?? new UnityEvent();
		}
		if (type == typeof(Texture) || type == typeof(Material))
		{
			return current ?? Blank(type, name);
		}
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			// A reference the script already holds is kept, so only empty fields get placeholders.
			if (current != null)
			{
				return current;
			}
			if (typeof(GameEngine).IsAssignableFrom(type) || type == typeof(Camera))
			{
				// Every GameEngine-typed field points at the manager being built. A Camera field
				// gets Camera.main rather than a placeholder of its own.
				return typeof(GameEngine).IsAssignableFrom(type) ? manager : Camera.main;
			}
			// A GameObject field gets a bare object. A component field gets an object carrying
			// that component, and the component itself is returned.
			var obj = Placeholder(name, field, owner, type == typeof(GameObject) ? null : type);
			return type == typeof(GameObject) ? obj : obj.GetComponent(type);
		}
		if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
		{
			var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			// A non-empty array or list is kept. A null or empty one is rebuilt at the size chosen
			// below.
			if (current != null && ((IList)current).Count > 0)
			{
				return current;
			}
			// The length is looked up by field name alone, so same-named fields on different
			// owners share it. For example, chocobox_choco gives 9, an unlisted GameObject[] gives
			// 2, and an unlisted List or value array gives 0.
			int count = sizes.TryGetValue(field, out var size) ? size
				: type.IsArray && (element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element)) ? 2 : 0;
			var list = type.IsArray ? (IList)Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < count; i++)
			{
				// Each element gets its own placeholder, named with its index.
				var one = Value(element, null, prefix, field, i, owner);
				if (type.IsArray)
				{
					list[i] = one;
				}
				else
				{
					list.Add(one);
				}
			}
			return list;
		}
		// Structs from the game's assembly are filled field by field. GetValue handed over a boxed
		// copy, and Fill's SetValue changes that box, which is returned for the caller to store
		// back. Enums are left out.
		if (type.IsValueType && type.Assembly == typeof(GameEngine).Assembly && !type.IsEnum)
		{
			var boxed = current;
			Fill(boxed, name + ".", owner);
			return boxed;
		}
		// Numbers, enums and structs from other assemblies keep whatever value they had.
		return current;
	}

	/// <summary>
	/// The name the scene gives: the field's, numbered for array elements, except where the
	/// manager dispatches on a name of its own.
	/// </summary>
	static string Name(string prefix, string field, int index)
	{
		// These fixed names ignore the prefix. For example, chocobox_choco element 2 becomes
		// Box_Choco_3.
		switch (field)
		{
			case "btn_choco_black": return "St02_Btn_Choco_1";
			case "btn_choco_white": return "St02_Btn_Choco_2";
			case "btn_choco_blue": return "St02_Btn_Choco_101";
			case "chocobox_choco": return "Box_Choco_" + (index + 1);
			case "btn_alpha": return "St04_Btn_Alpha_" + (index + 1);
			case "screen_choco_on": return "Btn_Screen_Choco_" + (index + 1);
		}
		// An empty prefix, the field error_sign and index −1 give "error_sign". The field
		// up_key_hole with index 1 gives "up_key_hole_1".
		return prefix + field + (index >= 0 ? "_" + index : string.Empty);
	}

	static GameObject Placeholder(string name, string field, Component owner, Type type)
	{
		var obj = new GameObject(name);
		// placed is raised here, before Dress, so Dress sees the count of the next placeholder.
		obj.transform.position = new Vector3(3f * placed++, 0f, 0f);
		var component = type == null ? null : obj.AddComponent(type);
		// Dress runs before SetActive, so the components it adds are in place even on a
		// placeholder that starts hidden.
		Dress(obj, field, owner);
		// The final name is checked, so single array elements such as up_key_hole_0 can start
		// hidden.
		obj.SetActive(!hidden.Contains(name));
		// Only the game's own components are filled, not engine or NGUI ones. Their nested
		// placeholders take the field name as prefix, for example st02_tenkey.display_num_0.
		if (component != null && type.Assembly == typeof(GameEngine).Assembly)
		{
			Fill(component, field + ".", component);
		}
		return obj;
	}

	/// <summary>
	/// Adds the components the scripts ask of a placeholder.
	/// </summary>
	static void Dress(GameObject obj, string field, Component owner)
	{
		// The stage's own fields are room objects: a sprite that can be tapped.
		if (owner is GameManager && owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null)
		{
			Need<SpriteRenderer>(obj);
			// A name in untouchable still gets its collider, but the collider starts off;
			// Box_Choco_1, for example, cannot be tapped until it is enabled.
			Need<Collider>(obj).enabled = !untouchable.Contains(obj.name);
		}
		switch (field)
		{
			case "main_camera":
				obj.tag = "MainCamera";
				obj.AddComponent<Camera>();
				break;
			case "ui_camera":
				obj.AddComponent<Camera>();
				break;
			case "screen_set":
				// The views stand far apart, so their room objects never overlap.
				obj.transform.position = new Vector3(100f * placed, 1000f, 0f);
				break;
			case "blocker":
				// The blocker sits at z −1, in front of the room row, and a collider a million
				// units wide covers everything. The UIManager's blocker gets a 2D collider
				// instead.
				obj.transform.position = new Vector3(0f, 0f, -1f);
				if (owner is UIManager)
				{
					obj.AddComponent<Collider2D>().size = new Vector3(1e6f, 1e6f, 1f);
				}
				else
				{
					obj.AddComponent<Collider>().size = new Vector3(1e6f, 1e6f, 1f);
				}
				break;
			case "ui":
				// The fields of the BtnManager are named with the prefix "ui.", for example
				// ui.blocker, which the hidden set lists.
				Fill(obj.AddComponent<BtnManager>(), "ui.", manager);
				break;
			case "up_screen":
				// The views' room objects come first, so a name finds the room object before the
				// zoom view of the same name. GameEngine sets screen before up_screen.
				for (int i = 0; i < rooms.Length; i++)
				{
					// The three extra rooms take slot 0 on screen_set 0, 1 and 2. This needs
					// screen_set to have at least three elements, and it has four.
					Room(manager.screen.screen_set[i], rooms[i], 0);
				}
				obj.transform.position = new Vector3(0f, 2000f, 0f);
				var views = new List<string>(rooms);
				foreach (var item in item_setting.data)
				{
					views.Add(item.sprite_name);
				}
				for (int i = 0; i < views.Count; i++)
				{
					// Zoom view i sits at local (10 × i, 500). The first item's view is i = 3, so
					// it sits at x 30.
					Child(obj, views[i]).transform.localPosition = new Vector3(10f * i, 500f, 0f);
				}
				// up_screen's own blocker is dressed the same way as other blockers and starts
				// inactive. Its field must hold an UpscreenManager for GetComponent to find one.
				var blocker = Child(obj, "Blocker");
				Dress(blocker, "blocker", owner);
				blocker.SetActive(false);
				obj.GetComponent<UpscreenManager>().blocker = blocker;
				break;
			case "item":
				obj.GetComponent<ItemManager>().item_setting = item_setting;
				break;
			case "item_box":
				// Each of the eight item boxes gets a 2D collider, a UseItem sprite and an
				// ItemSelect child that starts hidden.
				obj.AddComponent<Collider2D>();
				Child(obj, "UseItem").AddComponent<UISprite>();
				Child(obj, "ItemSelect").SetActive(false);
				break;
			case "hint_scroll":
				for (int i = 1; i <= 5; i++)
				{
					Child(obj, "Hint_" + i);
				}
				break;
			case "chara":
				var chara = obj.GetComponent<UI_Character>();
				chara.setting = new List<UI_Character.Character>();
				// One Character is made for each of Girl and Owner, each with three portraits
				// named, for example, chara.Girl.left.
				foreach (SelectCharacter speaker in new[] { SelectCharacter.Girl, SelectCharacter.Owner })
				{
					chara.setting.Add(new UI_Character.Character
					{
						name = speaker.ToString(), tag = speaker,
						left = Portrait(obj, speaker + ".left"),
						right = Portrait(obj, speaker + ".right"),
						center = Portrait(obj, speaker + ".center"),
					});
				}
				break;
			case "obj":
				if (owner is UI_Fade)
				{
					// The fade overlay starts opaque black and fades to clear black. Its 2D
					// collider is what blocks taps while the overlay is up.
					Fade(obj, new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f)).AddComponent<Collider2D>();
				}
				else if (owner is UI_Color)
				{
					obj.AddComponent<UI2DSprite>();
					obj.AddComponent<TweenColor>();
					obj.AddComponent<Collider2D>();
				}
				else if (owner is UI_Toolbar)
				{
					obj.AddComponent<UIAnchor>();
					// The check is on the placeholder's full name, prefix included, so any object
					// whose name contains move or action gets no fade.
					if (!obj.name.Contains("move") && !obj.name.Contains("action"))
					{
						Fade(obj, new Color(1f, 1f, 1f, 0f), Color.white).GetComponent<UISprite>().color = Color.white;
					}
				}
				break;
			case "label_log":
				obj.GetComponent<UILabel>().width = 300;
				break;
			case "effect":
				obj.AddComponent<ParticleSystem>();
				break;
			case "choco_source":
			case "balance_02":
			case "scale_choco":
			case "ending_sprite":
				obj.AddComponent<TweenAlpha>();
				break;
			case "st02_tenkey":
				// These sprite counts are frame counts. The keypad has two frames, the digit
				// displays have ten, one per digit, and each chocolate has nine.
				Sprites(obj, field, 2);
				break;
			case "up_board_choco_01":
				Sprites(obj, field, 3);
				break;
			case "chocobox_choco":
				Sprites(obj, field, 9);
				break;
			case "display_num":
			case "input_objs":
				Sprites(obj, field, 10);
				break;
		}
	}

	/// <summary>
	/// Portraits start hidden.
	/// </summary>
	static UI2DSprite Portrait(GameObject chara, string name)
	{
		var portrait = Child(chara, "chara." + name).AddComponent<UI2DSprite>();
		portrait.enabled = false;
		return portrait;
	}

	static GameObject Fade(GameObject obj, Color start, Color end)
	{
		// The widget starts at the start colour before any tween runs.
		obj.AddComponent<UISprite>().color = start;
		var fade = obj.AddComponent<ImageFade>();
		fade.start_color = start;
		fade.end_color = end;
		return obj;
	}

	/// <summary>
	/// The placeholders of one field share their sprites' names, as they share the sprites.
	/// </summary>
	static void Sprites(GameObject obj, string field, int count)
	{
		var controller = obj.AddComponent<SpriteController>();
		controller.sprite = new List<Sprite>();
		for (int i = 0; i < count; i++)
		{
			// Frames are named field_i. This lets SpriteController.Change("chocobox_choco_5") find
			// frame 5.
			controller.sprite.Add(new Sprite { name = field + "_" + i });
		}
		// The renderer shows frame 0. Need reuses the renderer a room object already has.
		Need<SpriteRenderer>(obj).sprite = controller.sprite[0];
	}

	static object Blank(Type type, string name)
	{
		// Activator needs a public parameterless constructor on type.
		var blank = (UnityEngine.Object)Activator.CreateInstance(type);
		blank.name = name;
		return blank;
	}

	static T Need<T>(GameObject obj) where T : Component
	{
		// An existing component is reused, so a room object that also goes through Sprites keeps a
		// single renderer.
		return obj.GetComponent<T>() ?? obj.AddComponent<T>();
	}
}
