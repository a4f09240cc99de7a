using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part: starts a scene, then turns each typed command into the click, press, drag,
/// collision, key or Inspector edit that Unity would deliver, and runs a frame after it.
/// </summary>
public static class Commands {
	public static void Main(string[] args) {
		Scenes.Load(args[0]);
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	public static void Run(string line) {
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		switch (word[0]) {
			case "click": Active(word[1]).SendMessage("OnClick"); break;
			case "press":
				UICamera.lastHit = new RaycastHit { collider = word.Length > 3 ? Active(word[3]).GetComponent<Collider>() : null };
				Active(word[1]).SendMessage("OnPress", bool.Parse(word[2]));
				break;
			case "drag": Active(word[1]).SendMessage("OnDrag", new Vector2(Number(word[2]), Number(word[3]))); break;
			case "trigger": Active(word[1]).SendMessage("OnTriggerEnter", Active(word[2]).GetComponent<Collider>()); break;
			case "key": Engine.Release(Enum.Parse<KeyCode>(word[1])); break;
			case "send": Active(word[1]).SendMessage(word[2], word.Length > 3 ? word[3] : null); break;
			case "set": Set(Active(word[1]), word[2], word[3]); break;
			case "wait": Engine.Run(Number(word[1])); return;
			case "show": Console.WriteLine(Show(Engine.objects.First(g => g.name == word[1]))); break;
			default: throw new ArgumentException("unknown command " + word[0]);
		}
		Engine.Frame();
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static GameObject Active(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

	static void Set(GameObject go, string member, string value) {
		foreach (var script in go.GetComponents<Component>()) {
			var field = script.GetType().GetField(member);
			var property = script.GetType().GetProperty(member);
			var type = field?.FieldType ?? property?.PropertyType;
			if (type == null) continue;
			var converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			if (field != null) field.SetValue(script, converted);
			else property.SetValue(script, converted);
			return;
		}
		throw new ArgumentException("no field " + member + " on " + go.name);
	}

	/// <summary>The object's state and what a screen would show of it.</summary>
	public static string Show(GameObject go) {
		string text = go.name + (go.activeInHierarchy ? " active" : " inactive");
		if (!go.transform.position.Equals(new Vector3())) text += " at " + go.transform.position;
		if (go.transform.parent.name != "Scene") text += " under " + go.transform.parent.name;
		foreach (var script in go.GetComponents<Behaviour>()) {
			text += " | " + script.GetType().Name + (script.enabled ? "" : " disabled") + script switch {
				UILabel label => " \"" + label.text + "\"",
				UISprite sprite => " " + sprite.spriteName + " " + sprite.color,
				UITweener tweener => " " + tweener.tweenFactor.ToString("F2", CultureInfo.InvariantCulture),
				_ => ""
			};
		}
		var icon = go.GetComponentInChildren<KGFMapIcon>();
		if (icon) text += icon.isVisible ? " | map icon shown" : " | map icon hidden";
		if (go.GetComponent<Renderer>())
			text += " | rotation " + go.transform.rotation + " texture offset " + go.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		return text;
	}
}
