/*
 * Reads commands from standard input and turns each into simulated input or a query against the
 * running game, until input ends or a quit line arrives. Main first has Scenes.Boot build and load
 * the starting scene, then hands every line to Run. Run strips the comment, dispatches on the
 * first word and turns a fixed set of exception types into a printed message, so a bad line never
 * stops the loop. Inspect and Show use reflection to print an object and the public members of its
 * components.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Unity's frame loop at 60 frames a second of simulated time, driven by typed lines: wait S, key K, mouse X Y,
/// press, release, click NAME, inspect NAME, load SCENE, quit; # starts a comment.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Boot(args);
		string line;
		while ((line = Console.ReadLine()) != null && Run(line))
		{
		}
	}

	/// <summary>Runs one input line; false on quit.</summary>
	public static bool Run(string line)
	{
		// Everything from the first '#' on is dropped, and splitting on a null separator array
		// splits on whitespace, so "  wait 1  # go" becomes ["wait", "1"].
		string[] word = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			// A blank or comment-only line becomes "", which does nothing.
			switch (word.Length == 0 ? "" : word[0])
			{
				case "": break;
				case "wait":
					// The frame count is seconds divided by the frame time, rounded: "wait 0.5"
					// gives 0.5 * 60 = 30 frames, and a zero or negative wait runs none.
					for (int i = (int)Math.Round(Number(word[1]) / Scenes.FrameTime); i > 0; i--) Host.Frame(Scenes.FrameTime);
					break;
				case "key":
					// Enum.Parse throws ArgumentException for a name that is not a KeyCode, which
					// the handler below reports; one frame follows the key.
					Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
					Host.Frame(Scenes.FrameTime);
					break;
				// Only the position is set; no frame is run here.
				case "mouse": Host.Mouse(Number(word[1]), Number(word[2])); break;
				case "press": Host.Button(true); break;
				case "release": Host.Button(false); break;
				// A name with no active object, or an object without a tk2dUIItem, ends in a
				// NullReferenceException and is reported as "no such active object".
				case "click": GameObject.Find(word[1]).GetComponent<tk2dUIItem>().SimulateClick(); break;
				case "inspect": Console.WriteLine(Inspect(word[1])); break;
				case "load":
					// The scene name is checked first so that an unknown scene is reported by
					// name.
					if (!Application.CanStreamedLevelBeLoaded(word[1])) throw new ArgumentException("no scene named " + word[1]);
					LevelLoader.LoadLevel(word[1]);
					break;
				case "quit": return false;
				default: Console.WriteLine("Unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is NullReferenceException || e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			// A missing argument word raises IndexOutOfRangeException and an unparsable number
			// raises FormatException; any other exception type leaves Run and ends Main.
			Console.WriteLine("Cannot run \"" + line.Trim() + "\": " + (e is NullReferenceException ? "no such active object" : e.Message));
		}
		// Handled errors also return true, so the loop continues.
		return true;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>The object's state and the public fields and properties of its components.</summary>
	static string Inspect(string name)
	{
		// Sorting on !activeInHierarchy puts active objects first (false sorts before true), and
		// the sort is stable, so an active object wins over a same-named inactive one, while
		// inactive objects are still found.
		GameObject go = Host.SceneObjects.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name);
		if (go == null) return "No object named " + name;
		string text = string.Format("{0}: active={1} position={2} scale={3}", name, go.activeInHierarchy, go.transform.position, go.transform.localScale);
		// Transform is skipped because its position and scale are already in the first line.
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			// Only public instance fields and readable non-indexed properties are listed; members
			// declared directly on Object, Component or MonoBehaviour are left out.
			var values = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => (m is FieldInfo || m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0 && ((PropertyInfo)m).CanRead)
					&& m.DeclaringType != typeof(Object) && m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(MonoBehaviour))
				.Select(m => m.Name + "=" + Show(() => m is FieldInfo ? ((FieldInfo)m).GetValue(c) : ((PropertyInfo)m).GetValue(c)));
			text += "\n  " + c.GetType().Name + ": " + string.Join(", ", values);
		}
		return text;
	}

	/// <summary>
	/// The read is passed as a delegate so that it runs inside the try.
	/// </summary>
	static string Show(Func<object> read)
	{
		object v;
		// Reflection wraps an exception thrown by a getter in TargetInvocationException, which is
		// shown as "?".
		try { v = read(); }
		catch (TargetInvocationException) { return "?"; }
		// Unity objects are tested before null because a destroyed object is a non-null reference
		// that converts to false; it prints as "null".
		if (v is Object) return (Object)v ? ((Object)v).name : "null";
		if (v == null) return "null";
		// Strings are IEnumerable, so this test must come before the collection case or they would
		// print as lists of characters.
		if (v is string) return "\"" + v + "\"";
		// At most three decimals: 0.016666 prints "0.017" and 5 prints "5".
		if (v is float) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
		// Only the first 10 elements are shown, each formatted through Show.
		if (v is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Take(10).Select(e => Show(() => e))) + "]";
		return v.ToString();
	}
}
