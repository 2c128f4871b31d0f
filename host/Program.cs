using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Buttons2D;

/// <summary>
/// The start: loads the main scene and plays it from typed commands, one a line. Standard output
/// holds what the player sees; the engine's log goes to standard error.
/// </summary>
public class Program
{
	public const float step = 0.1f;

	public static void Main(string[] args)
	{
		SceneBuilder.Load();
		Engine.Step(step);

		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				Execute(line, Console.Out);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
		}

		if (!Engine.quitRequested)
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Runs one command line: click NAME [N], key KEYCODE, wait SECONDS, show, pause, resume, quit.
	/// </summary>
	public static void Execute(string line, TextWriter output)
	{
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}

		switch (words[0])
		{
		case "click":
			if (!Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1))
			{
				output.WriteLine("no button " + words[1]);
			}
			break;
		case "key":
			Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			break;
		case "wait":
			Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), step);
			break;
		case "show":
			Show(output);
			break;
		case "pause":
			Engine.Pause(true);
			break;
		case "resume":
			Engine.Pause(false);
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			output.WriteLine("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// Presses and releases the mouse over the n-th active button whose path ends with name; false
	/// when there is none.
	/// </summary>
	public static bool Click(string name, int n)
	{
		foreach (GameObject obj in ActiveObjects())
		{
			Button2D button = obj.GetComponent<Button2D>();
			if (button != null && button.enabled && (Path(obj) == name || Path(obj).EndsWith("/" + name)) && --n == 0)
			{
				Engine.mousePosition = ScreenPoint(button.buttonCollider.bounds.center);
				Engine.MouseDown(0);
				Engine.Step(step);
				Engine.MouseUp(0);
				Engine.Step(step);
				return true;
			}
		}
		return false;
	}

	public static void Key(KeyCode key)
	{
		Engine.KeyDown(key);
		Engine.Step(step);
		Engine.KeyUp(key);
		Engine.Step(step);
	}

	/// <summary>
	/// The active menus, then every visible text and active button in hierarchy order.
	/// </summary>
	public static void Show(TextWriter output)
	{
		C_MenuManager menus = C_MenuManager.menuManager;
		List<GameObject> menuObjects = new List<GameObject>() {
			menus.startMenu, menus.resumeMenu, menus.unitsMenu, menus.utilityMenu, menus.automateMenu,
			menus.bustedMenu.gameObject, menus.planBMenu, menus.automatePopup
		};
		foreach (C_SideScreen screen in UnityEngine.Object.FindObjectsOfType<C_SideScreen>())
		{
			menuObjects.Add(screen.gameObject);
		}
		foreach (GameObject menu in menuObjects)
		{
			if (menu.activeInHierarchy)
			{
				output.WriteLine("menu: " + menu.name);
			}
		}

		foreach (GameObject obj in ActiveObjects())
		{
			TextMesh text = obj.GetComponent<TextMesh>();
			if (text != null && text.text != string.Empty)
			{
				output.WriteLine(Path(obj) + ": " + text.text);
			}
			Button2D button = obj.GetComponent<Button2D>();
			if (button != null && button.enabled)
			{
				output.WriteLine("button: " + Path(obj) + (button.locked ? " (locked)" : string.Empty));
			}
		}
	}

	/// <summary>
	/// The screen point of a world point through the main camera: the inverse of its orthographic
	/// ScreenToWorldPoint.
	/// </summary>
	public static Vector3 ScreenPoint(Vector3 world)
	{
		Camera cam = Camera.main;
		float pixelsPerUnit = Screen.height / (2f * cam.orthographicSize);
		Vector3 offset = world - cam.transform.position;
		return new Vector3(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, 0f);
	}

	/// <summary>
	/// Every object active in the hierarchy, depth first from the roots, children in order.
	/// </summary>
	public static List<GameObject> ActiveObjects()
	{
		List<GameObject> objects = new List<GameObject>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent == null)
			{
				AddActive(t, objects);
			}
		}
		return objects;
	}

	protected static void AddActive(Transform t, List<GameObject> objects)
	{
		if (t.gameObject.activeSelf)
		{
			objects.Add(t.gameObject);
			for (int i = 0; i < t.childCount; i++)
			{
				AddActive(t.GetChild(i), objects);
			}
		}
	}

	/// <summary>
	/// GameObject names from the root, joined by '/'.
	/// </summary>
	public static string Path(GameObject obj)
	{
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent)
		{
			path = t.name + "/" + path;
		}
		return path;
	}
}
