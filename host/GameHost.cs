// The host: does Unity's part for the game's scripts. It sets the application's identity, loads the
// settings assets, registers prefabs and scene builders, and runs the typed commands that stand for
// a player's taps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Static entry point for the game's host. Boot runs first, then Start, and then Execute once for
/// each typed command against the loaded scene. Between calls, state lives only in Unity's objects;
/// the console redirect lasts for a single Execute.
/// </summary>
public static class GameHost
{
	/// <summary>
	/// Printed when the first word is unknown or when the token count fits none of Run's guarded
	/// cases, for example "click" alone or "wait 1 2".
	/// </summary>
	const string Usage = "commands: call [Object/]Type.Method [args] | click Object | set Object value | wait seconds | show | press Button | key KeyCode | axis name value | send Object Message [Other] | join Name | leave Name | quit";

	public static void Boot(string saveDir)
	{
		// Application.identifier and Application.version are set before anything else reads them.
		Application.identifier = "com.brirelio.battlegame";
		Application.version = "1.0";
		// CreateDirectory does nothing if the folder already exists, so Boot can reuse a save
		// folder. GetFullPath turns a relative saveDir into an absolute path against the current
		// directory.
		Directory.CreateDirectory(saveDir);
		Application.persistentDataPath = Path.GetFullPath(saveDir);

		// Each settings file must exist under Resources next to the executable. A missing file
		// makes File.ReadAllText throw, which stops Boot.
		LoadSettings<BrireLio.EasyMonetizer.EMSettings>("BrireLio/EasyMonetizer/EMSettings");
		LoadSettings<GDKSettings>("BrireLio/GameDevKit/GDKSettings");
		LoadSettings<VoxelBusters.NativePlugins.NPSettings>("NPSettings");

		Prefabs.Register();

		// These names are the ones LoadScene takes, as Start does with "SplashScreen". Each maps
		// to a builder method in MenuScenes or GameplayScenes.
		SceneManager.Register("SplashScreen", MenuScenes.SplashScreen);
		SceneManager.Register("MainMenu", MenuScenes.MainMenu);
		SceneManager.Register("LevelSelection", MenuScenes.LevelSelection);
		SceneManager.Register("PlayerSelection", MenuScenes.PlayerSelection);
		SceneManager.Register("LoadingScreen", MenuScenes.LoadingScreen);
		SceneManager.Register("GamePlay", GameplayScenes.GamePlay);
		SceneManager.Register("MultiplayerGameplay", GameplayScenes.MultiplayerGameplay);
	}

	/// <summary>
	/// Reads Resources/&lt;path&gt;.json from the application's base folder and builds a T from it
	/// with JsonUtility. The asset is named after the last path segment
	/// ("BrireLio/GameDevKit/GDKSettings" becomes "GDKSettings") but registered under the full
	/// path.
	/// </summary>
	static void LoadSettings<T>(string path) where T : UnityEngine.Object
	{
		string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json"));
		T asset = JsonUtility.FromJson<T>(json);
		asset.name = Path.GetFileName(path);
		Resources.Register(path, asset);
	}

	/// <summary>
	/// Loads the splash scene, then advances a single frame through PlayerLoop.Frame before any
	/// command runs.
	/// </summary>
	public static void Start()
	{
		SceneManager.LoadScene("SplashScreen");
		PlayerLoop.Frame();
	}

	#region Commands

	/// <summary>Runs one typed command, printing what happens; returns everything printed meanwhile.</summary>
	public static string Execute(string commandLine)
	{
		// Console.Out is swapped for a Tee while the command runs. The finally block flushes the
		// Tee and restores the original writer even when Run throws, so later output is never
		// captured into a finished Tee.
		TextWriter console = Console.Out;
		Tee tee = new Tee(console);
		Console.SetOut(tee);
		try
		{
			// A null line is treated as empty. That gives no tokens, so Run prints the usage text.
			Run(Tokens(commandLine ?? ""));
		}
		catch (Exception e)
		{
			// MethodInfo.Invoke wraps the target's exception in TargetInvocationException.
			// Unwrapping it reports the game's own exception, e.g. "Error: NullReferenceException:
			// ...". Errors are printed, not rethrown, so one failing command does not end the
			// session.
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
		}
		finally
		{
			tee.Flush();
			Console.SetOut(console);
		}
		// Holds every printed line, including the repeats the console folded into a count.
		return tee.Captured.ToString();
	}

	static void Run(List<string> t)
	{
		// The command word is case-insensitive and arguments keep their case. rest rejoins
		// everything after the first token with single spaces, so `press Buy Now` gives "Buy Now"
		// without quotes.
		string cmd = t.Count > 0 ? t[0].ToLowerInvariant() : "";
		string rest = t.Count > 1 ? string.Join(" ", t.Skip(1)) : "";
		switch (cmd)
		{
			case "call" when t.Count >= 2:
				Call(t[1], t.Skip(2).ToList());
				break;
			case "click" when t.Count == 2:
				Click(t[1]);
				break;
			case "set" when t.Count >= 3:
				SetValue(t[1], string.Join(" ", t.Skip(2)));
				break;
			case "wait" when t.Count == 2:
				// Seconds are parsed with the invariant culture, so "0.5" works on any locale.
				PlayerLoop.Run(ParseFloat(t[1]));
				break;
			case "show":
				Show();
				break;
			case "press" when t.Count >= 2:
				NPBinding.UI.Press(rest);
				break;
			case "key" when t.Count == 2:
				// The key name is matched case-insensitively against KeyCode. An unknown name
				// throws ArgumentException, which Execute reports. One frame then runs with the
				// key held.
				Input.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), t[1], true));
				PlayerLoop.Frame();
				break;
			case "axis" when t.Count == 3:
				// Only the axis value is set here; no frame advances until a later wait or key
				// command.
				CrossPlatformInputManager.SetAxis(t[1], ParseFloat(t[2]));
				break;
			case "send" when t.Count == 3 || t.Count == 4:
				// The optional fourth token names the other object that Send passes along with the
				// message.
				Send(t[1], t[2], t.Count == 4 ? t[3] : null);
				break;
			case "join" when t.Count >= 2:
				PhotonNetwork.JoinRemotePlayer(rest);
				break;
			case "leave" when t.Count >= 2:
				PhotonNetwork.LeaveRemotePlayer(rest);
				break;
			// Accepted but does nothing here, so Execute returns an empty string.
			case "quit":
				break;
			default:
				Console.WriteLine(Usage);
				break;
		}
	}

	/// <summary>Splits at spaces; double quotes keep a token with spaces (or an empty one).</summary>
	static List<string> Tokens(string line)
	{
		// sb is null when no token is in progress. A quote toggles quoted mode and starts a token,
		// so "" alone yields an empty token. Unquoted whitespace ends the current token, and runs
		// of spaces add nothing. Example: `call a "b c" ""` gives [call, a, b c, ""]. Quotes
		// inside a word just join text: ab"c d"e gives "abc de". An unclosed quote keeps the rest
		// of the line, spaces included.
		List<string> tokens = new List<string>();
		StringBuilder sb = null;
		bool quoted = false;
		foreach (char c in line.Trim())
		{
			if (c == '"')
			{
				quoted = !quoted;
				sb = sb ?? new StringBuilder();
			}
			else if (char.IsWhiteSpace(c) && !quoted)
			{
				if (sb != null)
					tokens.Add(sb.ToString());
				sb = null;
			}
			else
			{
				(sb = sb ?? new StringBuilder()).Append(c);
			}
		}
		// Adds the last token, which no trailing space closed.
		if (sb != null)
			tokens.Add(sb.ToString());
		return tokens;
	}

	static float ParseFloat(string s)
	{
		// Uses the invariant culture, so the decimal point is "." everywhere. Malformed text
		// throws FormatException, reported by Execute.
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	static void Call(string target, List<string> args)
	{
		// The last '/' splits the object path from Type.Method, so the path can hold slashes.
		// "Canvas/Panel/T.M" gives object "Canvas/Panel", type "T" and method "M".
		int slash = target.LastIndexOf('/');
		string objectName = slash >= 0 ? target.Substring(0, slash) : null;
		string typeMethod = slash >= 0 ? target.Substring(slash + 1) : target;
		// The last '.' splits the method, so a namespaced type name works. dot <= 0 rejects a
		// missing type or a leading dot.
		int dot = typeMethod.LastIndexOf('.');
		if (dot <= 0)
		{
			Console.WriteLine("call needs Type.Method");
			return;
		}
		string typeName = typeMethod.Substring(0, dot), methodName = typeMethod.Substring(dot + 1);

		// With no object named, every active object is searched in hierarchy order. The first
		// component whose short or full type name matches wins. Disabled Behaviours are skipped;
		// components that are not Behaviours always qualify.
		IEnumerable<GameObject> objects = objectName == null ? ActiveObjects() : FindAll(objectName);
		Component component = objects.SelectMany(go => go.GetComponents<Component>())
			.FirstOrDefault(c => c != null && (c.GetType().Name == typeName || c.GetType().FullName == typeName)
				&& (!(c is Behaviour) || ((Behaviour)c).enabled));
		if (component == null)
		{
			Console.WriteLine("No active " + typeName + (objectName != null ? " on " + objectName : ""));
			return;
		}

		// Picks the first public instance or static method with this name that has at least as
		// many parameters as arguments and defaults for all the rest. Argument text is not
		// considered, so among overloads whose counts fit, GetMethods' order decides.
		MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.Where(m => m.Name == methodName)
			.FirstOrDefault(m => m.GetParameters().Length >= args.Count
				&& m.GetParameters().Skip(args.Count).All(p => p.HasDefaultValue));
		if (method == null)
		{
			Console.WriteLine(typeName + " has no public " + methodName + " taking " + args.Count + " argument(s)");
			return;
		}

		ParameterInfo[] ps = method.GetParameters();
		object[] values = new object[ps.Length];
		// Typed arguments fill the leading parameters and declared defaults fill the rest. For a
		// method (int a, bool b = false) called with "3", this gives [3, false].
		for (int i = 0; i < ps.Length; i++)
			values[i] = i < args.Count ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;

		// A static method is invoked with a null target. A result is printed only for non-void
		// methods, and a null result prints as "null".
		object result = method.Invoke(method.IsStatic ? null : component, values);
		if (method.ReturnType != typeof(void))
			Console.WriteLine(typeName + "." + methodName + " returned " + (result == null ? "null" : result.ToString()));
	}

	static object Convert(string s, Type type)
	{
		// Strings pass through unchanged. Enums parse case-insensitively by name or number.
		// bool.Parse accepts "true" or "False" but not "1". Other types go through ChangeType with
		// the invariant culture, which throws for types such as Vector3; Execute reports that
		// error.
		if (type == typeof(string))
			return s;
		if (type.IsEnum)
			return Enum.Parse(type, s, true);
		if (type == typeof(bool))
			return bool.Parse(s);
		return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	static void Click(string name)
	{
		// Only active objects are searched, so a button under an inactive parent reads as missing.
		// The first match that has a Button is used. Its onClick listeners run directly, and no
		// frame advances.
		Button button = FindAll(name).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
		if (button == null)
			Console.WriteLine("No active button " + name);
		else if (!button.interactable || !button.enabled)
			Console.WriteLine(name + " is not interactable");
		else
			button.onClick.Invoke();
	}

	static void SetValue(string name, string value)
	{
		// Matches are checked in hierarchy order, and on each object an InputField wins over a
		// Slider. Only the first hit is set.
		foreach (GameObject go in FindAll(name))
		{
			InputField field = go.GetComponent<InputField>();
			if (field != null)
			{
				field.text = value;
				return;
			}
			Slider slider = go.GetComponent<Slider>();
			if (slider != null)
			{
				slider.value = ParseFloat(value);
				return;
			}
		}
		Console.WriteLine("No active input field or slider " + name);
	}

	static void Send(string name, string message, string otherName)
	{
		// Only the first active match of each name is used. OnTriggerEnter receives the other
		// object's Collider and OnCollisionEnter receives a Collision built around it. Any other
		// message receives the GameObject itself, or no argument when no other object is named.
		GameObject go = FindAll(name).FirstOrDefault();
		GameObject other = otherName == null ? null : FindAll(otherName).FirstOrDefault();
		if (go == null || (otherName != null && other == null))
		{
			Console.WriteLine("No active object " + (go == null ? name : otherName));
			return;
		}
		if (message == "OnTriggerEnter" && other != null)
			go.SendMessage(message, other.GetComponent<Collider>());
		else if (message == "OnCollisionEnter" && other != null)
			go.SendMessage(message, new Collision(other));
		else if (other != null)
			go.SendMessage(message, other);
		else
			go.SendMessage(message);
	}

	#endregion

	#region Scene view

	/// <summary>Active root objects: the loaded scene's and the kept (DontDestroyOnLoad) ones.</summary>
	static List<GameObject> Roots()
	{
		// FindObjectsOfType lists only active objects. Those with no parent are the roots, and
		// Distinct drops any repeats.
		return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).Distinct().ToList();
	}

	static IEnumerable<GameObject> ActiveObjects()
	{
		foreach (GameObject root in Roots())
			foreach (GameObject go in Walk(root.transform))
				yield return go;
	}

	static IEnumerable<GameObject> Walk(Transform t)
	{
		// Walks depth-first in pre-order. An inactive object ends its branch, so objects under
		// inactive parents are never yielded. The walk is lazy and reads the hierarchy as the
		// caller iterates.
		if (!t.gameObject.activeSelf)
			yield break;
		yield return t.gameObject;
		for (int i = 0; i < t.childCount; i++)
			foreach (GameObject go in Walk(t.GetChild(i)))
				yield return go;
	}

	static string PathOf(Transform t)
	{
		// Builds a slash-joined path from the root, e.g. "Canvas/Panel/Button".
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	/// <summary>Active objects with this name, or whose path ends with it ("Panel/Button").</summary>
	static IEnumerable<GameObject> FindAll(string name)
	{
		// A suffix must start at a segment boundary. "Panel/Button" matches "Canvas/Panel/Button"
		// but not "Canvas/MyPanel/Button".
		return ActiveObjects().Where(go => go.name == name || PathOf(go.transform).EndsWith("/" + name) || PathOf(go.transform) == name);
	}

	static void Show()
	{
		// The time scale is appended only when it is not 1, so a paused game shows "(time scale
		// 0)".
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + (Time.timeScale != 1 ? " (time scale " + Time.timeScale.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")" : ""));
		foreach (GameObject root in Roots())
			Show(root.transform, 1);
	}

	static void Show(Transform t, int depth)
	{
		// Indents two spaces per level; roots start at depth 1.
		StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
		Describe(t.gameObject, line);
		// A button's label child is shown on the button's line.
		Transform label = null;
		if (t.GetComponent<Button>() != null)
		{
			// A label is a direct child named "Text" that is active, has no children and has a
			// Text. Its text is shown only when it differs from the button's name, and the label
			// is then left out of the child lines.
			label = t.Find("Text");
			if (label != null && label.gameObject.activeSelf && label.childCount == 0 && label.GetComponent<Text>() != null)
			{
				if (label.GetComponent<Text>().text != t.name)
					line.Append(" \"").Append(label.GetComponent<Text>().text).Append('"');
			}
			else
				label = null;
		}
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			// Inactive children are omitted along with their subtrees.
			if (child != label && child.gameObject.activeSelf)
				Show(child, depth + 1);
		}
	}

	static void Describe(GameObject go, StringBuilder line)
	{
		Text text = go.GetComponent<Text>();
		if (text != null)
			line.Append(" \"").Append(text.text).Append('"');
		Image image = go.GetComponent<Image>();
		// Fill is shown only when not full. The "0.##" format prints 0.333 as "0.33" and 0.5 as
		// "0.5".
		if (image != null && image.fillAmount != 1)
			line.Append(" fill ").Append(image.fillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		if (image != null && image.sprite != null)
			line.Append(" sprite ").Append(image.sprite.name);
		Button button = go.GetComponent<Button>();
		if (button != null)
			line.Append(button.interactable ? " [button]" : " [button, not interactable]");
		InputField field = go.GetComponent<InputField>();
		if (field != null)
			line.Append(" [input \"").Append(field.text).Append("\"]");
		Slider slider = go.GetComponent<Slider>();
		if (slider != null)
			line.Append(" [slider ").Append(slider.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append(']');
		CanvasGroup group = go.GetComponent<CanvasGroup>();
		if (group != null)
			line.Append(" alpha ").Append(group.alpha.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying && audio.clip != null)
			line.Append(" playing ").Append(audio.clip.name).Append(" volume ").Append(audio.volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		// The sound controller's mixer: the volumes the player hears.
		GDK_SFXController sfx = go.GetComponent<GDK_SFXController>();
		// SoundMixer is a private field, so it is read by reflection. If the field is absent or
		// not set to a mixer, the mixer part is skipped.
		FieldInfo mixerField = typeof(GDK_SFXController).GetField("SoundMixer", BindingFlags.Instance | BindingFlags.NonPublic);
		if (sfx != null && mixerField != null && mixerField.GetValue(sfx) is UnityEngine.Audio.AudioMixer mixer)
		{
			line.Append(" mixer");
			foreach (string parameter in new[] { "MusicVolume", "SFXVolume" })
				if (mixer.GetFloat(parameter, out float volume))
					line.Append(' ').Append(parameter).Append(' ').Append(volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	#endregion

	/// <summary>
	/// Console writer used while a command runs: keeps every line for Execute's result and prints
	/// it, folding a run of identical lines (a script logging each frame) into one with a count.
	/// </summary>
	class Tee : TextWriter
	{
		/// <summary>
		/// The writer that was current before Execute, which receives the folded output.
		/// </summary>
		readonly TextWriter console;
		public readonly StringBuilder Captured = new StringBuilder();
		/// <summary>
		/// pending holds the current line until '\n' arrives. last is the last line printed, and
		/// repeats counts the identical lines held back since.
		/// </summary>
		readonly StringBuilder pending = new StringBuilder();
		string last;
		int repeats;

		public Tee(TextWriter console)
		{
			this.console = console;
		}

		public override Encoding Encoding
		{
			get { return Encoding.UTF8; }
		}

		/// <summary>
		/// TextWriter's other Write overloads and WriteLine end in Write(char), so every character
		/// passes through here.
		/// </summary>
		public override void Write(char value)
		{
			// '\r' is dropped, so "\r\n" line endings behave like "\n".
			if (value == '\r')
				return;
			if (value != '\n')
			{
				pending.Append(value);
				return;
			}
			string line = pending.ToString();
			pending.Clear();
			Captured.Append(line).Append('\n');
			// A line equal to the last printed one is captured but only counted. Three "Tick"
			// lines print "Tick" once, then "  (repeated 2 more times)" when a different line
			// arrives or on Flush.
			if (line == last)
			{
				repeats++;
				return;
			}
			// Closes the previous run first, so its count appears under the repeated line rather
			// than after the new one.
			EndRun();
			console.WriteLine(line);
			last = line;
		}

		void EndRun()
		{
			if (repeats > 0)
				console.WriteLine("  (repeated " + repeats + " more times)");
			repeats = 0;
		}

		/// <summary>
		/// Completes a partial last line and closes any pending run. Resetting last keeps the next
		/// output from folding into this run.
		/// </summary>
		public override void Flush()
		{
			if (pending.Length > 0)
				Write('\n');
			EndRun();
			last = null;
			console.Flush();
		}
	}
}
