// The program's start: it plays the engine's part for the game's scripts. It builds the scene, then
// reads commands from standard input, one a line, until the input ends; each command is followed by
// one short frame. The commands are listed in README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Load();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) {
				Console.WriteLine("> " + line);
				Run(line);
			}
		}
	}

	/// <summary>Runs one command line, then one short frame.</summary>
	public static void Run(string line)
	{
		try {
			Command(Split(line));
			Engine.Step(Scene.Frame);
		} catch (Exception e) {
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
	}

	static void Command(List<string> words)
	{
		float[] numbers = words.Skip(1).Select(w => { float f; float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out f); return f; }).ToArray();
		switch (words[0]) {
		case "key":
			Input.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			return;
		case "wheel":
			Input.ScrollWheel(numbers[0]);
			return;
		case "pinch":
			// Two fingers: one still at the origin, the other moving from numbers[0] to numbers[1] px away.
			Input.PlaceTouches(new Touch(), new Touch { position = new Vector2(numbers[1], 0f), deltaPosition = new Vector2(numbers[1] - numbers[0], 0f) });
			return;
		case "prefs":
			if (words.Count > 2) {
				PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
			}
			Console.WriteLine(words[1] + " = " + PlayerPrefs.GetInt(words[1]));
			return;
		case "wait":
			for (int i = (int)Math.Round(numbers[0] / Scene.Frame); i > 1; i--) {
				Engine.Step(Scene.Frame);
			}
			return;
		case "load":
			Scene.Load(words.Count < 2 || words[1] != "nobot");
			return;
		case "show":
			Show();
			return;
		}
		Member(words);
	}

	// <object> <method> [args] calls a public method of a script on that object (or of the object
	// itself); <object> <field or property> [value] sets it when a value is given, then prints it.
	static void Member(List<string> words)
	{
		GameObject go = Engine.Objects().FirstOrDefault(o => o.name == words[0]);
		if (words.Count < 2 || !go) {
			Console.WriteLine("no object named " + words[0]);
			return;
		}
		string[] args = words.Skip(2).ToArray();
		foreach (object c in Engine.Components(go).Concat(new object[] { go })) {
			MethodInfo method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == words[1] && !m.IsGenericMethod && m.GetParameters().Length == args.Length);
			if (method != null) {
				object result = method.Invoke(c, method.GetParameters().Select((p, i) => Value(args[i], p.ParameterType)).ToArray());
				if (method.ReturnType != typeof(void)) {
					Console.WriteLine(Text(result));
				}
				return;
			}
			FieldInfo field = c.GetType().GetField(words[1]);
			PropertyInfo property = c.GetType().GetProperty(words[1]);
			if (field != null || property != null) {
				if (args.Length == 1) {
					if (field != null) {
						field.SetValue(c, Value(args[0], field.FieldType));
					} else {
						property.SetValue(c, Value(args[0], property.PropertyType));
					}
				}
				Console.WriteLine(words[0] + " " + words[1] + " = " + Text(field != null ? field.GetValue(c) : property.GetValue(c)));
				return;
			}
		}
		Console.WriteLine(words[0] + " has no member " + words[1]);
	}

	static object Value(string word, Type type)
	{
		if (typeof(Component).IsAssignableFrom(type)) {
			return Engine.Objects().First(o => o.name == word).GetComponent(type);
		}
		if (type.IsEnum) {
			return Enum.Parse(type, word);
		}
		return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
	}

	static string Text(object value)
	{
		Array array = value as Array;
		if (array != null) {
			return string.Join(", ", array.Cast<object>().Select(Text));
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	// Each active object with its panel state, label text or sprite; then the player's money and kittens.
	static void Show()
	{
		List<string> plain = new List<string>();
		foreach (GameObject go in Engine.Objects().Where(o => o.activeSelf)) {
			string line = go.name;
			foreach (Component c in Engine.Components(go)) {
				if (c is TweenScale) {
					line += go.transform.localScale.x > 0f ? " [open]" : " [closed]";
				} else if (c is UILabel) {
					line += " \"" + ((UILabel)c).text + "\"";
				} else if (c is UISprite) {
					line += " sprite " + ((UISprite)c).spriteName;
				}
			}
			if (line == go.name) {
				plain.Add(go.name);
			} else {
				Console.WriteLine(line);
			}
		}
		Console.WriteLine("also active: " + string.Join(", ", plain));
		GameSettingsScript settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		Console.WriteLine("gold " + settings.gold + ", gems " + settings.emerald + ", kittens " + settings.kitten_count + " of types " + Text(settings.my_kittens.Take(settings.kitten_count).ToArray()));
	}

	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		string word = null;
		bool quoted = false;
		foreach (char ch in line + " ") {
			if (ch == '"') {
				quoted = !quoted;
				word = word ?? "";
			} else if (char.IsWhiteSpace(ch) && !quoted) {
				if (word != null) {
					words.Add(word);
				}
				word = null;
			} else {
				word = (word ?? "") + ch;
			}
		}
		return words;
	}
}
