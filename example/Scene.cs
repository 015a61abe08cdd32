/*
 * Builds an object tree by hand, links its components' fields, and then runs Awake and Start on
 * every behaviour before any input arrives. Frame advances the static clocks by one thirtieth of a
 * second and calls Update only on behaviours that are active in the hierarchy. Do turns a typed
 * line into a reflective call and then runs one frame, so Report describes the state one Update
 * later. The clocks, Handheld and AudioListener are static, so values left by one Scene carry into
 * the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scene as the editor would hold it, calls Awake, Start and
/// Update as Unity does, and calls the public methods that NGUI's buttons would call.
/// </summary>
public class Scene
{
	/// <summary>
	/// At thirty frames per second, Wait(1f) runs 30 frames and Wait(0.5f) runs 15.
	/// </summary>
	public const float frameTime = 1f / 30f;
	/// <summary>
	/// Includes non-public methods, so a private Awake such as Menu's is still found.
	/// </summary>
	private const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public readonly Menu menu;
	public readonly SelectLevel selectLevel;
	public readonly Main main;
	public readonly SoundPlayer soundPlayer;
	public readonly ToggleImage toggleImage;
	/// <summary>
	/// All, Call and Report reach only objects that hang beneath these roots through
	/// Transform.parent; an object with no path to a root is never updated or reported.
	/// </summary>
	private readonly List<GameObject> roots = new List<GameObject>();
	private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public Scene()
	{
		// Time is static, so a timeScale of 0 left by an earlier scene, as a test sets, would
		// otherwise carry over.
		Time.timeScale = 1f;
		// If Resources/Sounds is missing, LoadAll returns nothing and every Clip lookup gives
		// null.
		foreach (AudioClip clip in Resources.LoadAll("Sounds"))
		{
			clips[clip.name] = clip;
		}

		menu = Root("Menu").AddComponent<Menu>();

		selectLevel = Root("SelectLevel").AddComponent<SelectLevel>();
		// These flags are only starting values, because Awake and Start run afterwards; the tests
		// expect gameContainer to be inactive once construction ends.
		selectLevel.mainMenuContainer = Child(selectLevel.gameObject, "MainMenu", false);
		selectLevel.levelSelectContainer = Child(selectLevel.gameObject, "LevelSelect", true);
		selectLevel.gameContainer = Child(selectLevel.gameObject, "Game", true);
		selectLevel.levels = Enumerable.Range(1, 6).Select(i => Child(selectLevel.levelSelectContainer, "Preview" + i, false)).ToArray();

		main = Root("Main").AddComponent<Main>();
		// The levels hang under gameContainer, so their Update runs only while both that container
		// and the level itself are active.
		main.levels = Enumerable.Range(1, 6).Select(i => Child(selectLevel.gameContainer, "Level" + i, false)).ToArray();
		main.levelSounds = new[] { Clip("scream1"), Clip("scream2"), Clip("scream3"), Clip("scream4") };
		main.electroSound = Clip("electro");
		GameObject effect = Child(selectLevel.gameContainer, "Effect", false);
		main.currentEffect = effect.AddComponent<SpriteAnimation>();
		main.currentEffect.sprites = Sprites("shock1", "shock2", "shock3", "shock4");
		effect.AddComponent<UI2DSprite>().sprite2D = main.currentEffect.sprites[0];
		main.activeItem = Child(selectLevel.gameContainer, "Item", true).AddComponent<Item>();
		main.activeItem.laserSprite = Child(main.activeItem.gameObject, "Laser", true).AddComponent<UI2DSprite>();
		Sprite[] lasers = Sprites("laser_blue", "laser_green", "laser_red");
		main.activeItem.blueSprite = lasers[0];
		main.activeItem.greenSprite = lasers[1];
		main.activeItem.redSprite = lasers[2];
		main.activeItem.laserSprite.sprite2D = lasers[0];

		GameObject player = Root("SoundPlayer");
		soundPlayer = player.AddComponent<SoundPlayer>();
		soundPlayer.oneShotSoundsSource = player.AddComponent<AudioSource>();
		soundPlayer.loopSoundSource = player.AddComponent<AudioSource>();
		soundPlayer.sources = new[] { soundPlayer.oneShotSoundsSource, soundPlayer.loopSoundSource };

		GameObject soundButton = Root("SoundButton");
		toggleImage = soundButton.AddComponent<ToggleImage>();
		toggleImage.button = soundButton.AddComponent<UIButton>();
		toggleImage.trueSpriteName = "sound_on";
		toggleImage.falseSpriteName = "sound_off";

		// Every Awake runs before any Start, inactive behaviours included, in tree order, so a
		// Start can rely on what each Awake set up, such as Menu.Instance.
		Call("Awake", false);
		Call("Start", false);
	}

	/// <summary>
	/// The clip of that name in Resources/Sounds; an unknown name gives none, as an empty slot would.
	/// </summary>
	public AudioClip Clip(string name)
	{
		AudioClip clip;
		clips.TryGetValue(name, out clip);
		return clip;
	}

	/// <summary>
	/// One frame: the frame's time, then Update on each component whose object and parents are active.
	/// </summary>
	public void Frame()
	{
		// With timeScale 0, Time.deltaTime is 0, yet RealTime.deltaTime and Time.unscaledTime
		// still advance, so sounds, which end on unscaledTime, keep running.
		Time.deltaTime = frameTime * Time.timeScale;
		RealTime.deltaTime = frameTime;
		Time.unscaledTime += frameTime;
		Call("Update", true);
	}

	public void Wait(float seconds)
	{
		// Seconds round to whole frames: 0.5 gives 15 frames, 0.01 gives 0, and a negative time
		// runs none.
		for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--)
		{
			Frame();
		}
	}

	/// <summary>
	/// Runs a typed line, `Type.Method [arguments]` or `wait SECONDS`.
	/// </summary>
	public void Do(string line)
	{
		// A line of spaces alone yields no words, and words[0] would throw; Program skips such
		// lines before calling.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "wait" && words.Length == 2)
		{
			Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		}
		string[] target = words[0].Split('.');
		if (target.Length != 2) throw new ArgumentException("expected `Type.Method [arguments]` or `wait SECONDS`");
		// Matches the class name exactly and takes the first match in tree order; Transform is not
		// a MonoBehaviour, so it can never be a target.
		Component component = All<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == target[0]);
		if (component == null) throw new ArgumentException("the scene has no " + target[0]);
		int count = words.Length - 1;
		// Only public methods are searched. An overload fits when it has at least as many
		// parameters as there are words and no more required ones; for example, (AudioClip clip,
		// float delay = 0) fits one word or two.
		MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == target[1]
			&& m.GetParameters().Length >= count && m.GetParameters().Count(p => !p.IsOptional) <= count);
		if (method == null) throw new ArgumentException(target[0] + " has no public " + target[1] + " that takes " + count + " arguments");
		// Words fill parameters from the left, and each parameter left over takes its declared
		// default.
		object[] arguments = method.GetParameters().Select((p, i) => i < count ? Argument(words[i + 1], p.ParameterType) : p.DefaultValue).ToArray();
		try
		{
			method.Invoke(component, arguments);
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
		// Runs only after a call that did not throw, so updates react before the report is
		// printed.
		Frame();
	}

	/// <summary>
	/// What a player would see and hear.
	/// </summary>
	public string Report()
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("menu: " + menu.state + "; shown: " + string.Join(", ", All<Transform>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name)));
		text.AppendLine("effect: " + Name(main.currentEffect.GetComponent<UI2DSprite>().sprite2D) + "; laser: " + Name(main.activeItem.laserSprite.sprite2D) + "; sound button: " + toggleImage.button.normalSprite);
		foreach (AudioSource s in All<AudioSource>())
		{
			// The two SoundPlayer sources are told apart by reference; any other source is named
			// by its object.
			string source = s == soundPlayer.oneShotSoundsSource ? "one-shot" : s == soundPlayer.loopSoundSource ? "loop" : s.gameObject.name;
			text.AppendLine(source + ": " + Name(s.clip) + (s.isPlaying ? ", playing" : ", stopped") + ", mute " + s.mute + ", volume " + s.volume + ", pitch " + s.pitch);
		}
		// vibrations is static and is never reset here, so it counts across every scene in the
		// process.
		text.Append("last one-shot: " + Name(soundPlayer.oneShotSoundsSource.lastOneShot) + "; vibrations: " + Handheld.vibrations);
		return text.ToString();
	}

	/// <summary>
	/// The components of the scene, parents before children.
	/// </summary>
	public List<T> All<T>() where T : Component
	{
		List<T> found = new List<T>();
		foreach (GameObject root in roots)
		{
			Collect(root.transform, found);
		}
		return found;
	}

	private static void Collect<T>(Transform transform, List<T> found) where T : Component
	{
		found.AddRange(transform.gameObject.GetComponents<T>());
		for (int i = 0; i < transform.childCount; i++)
		{
			Collect(transform.GetChild(i), found);
		}
	}

	/// <summary>
	/// activeOnly is false for Awake and Start. A behaviour that lacks the method is skipped, and
	/// the method is called with no arguments.
	/// </summary>
	private void Call(string message, bool activeOnly)
	{
		foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
		{
			if (!activeOnly || behaviour.gameObject.activeInHierarchy)
			{
				behaviour.GetType().GetMethod(message, anyInstance)?.Invoke(behaviour, null);
			}
		}
	}

	private object Argument(string word, Type type)
	{
		// AudioClip parameters are looked up by name, so `SoundPlayer.PlaySound scream1` passes
		// the loaded clip. Other types are parsed with the invariant culture, so "0.5" reads the
		// same under any locale.
		return type == typeof(AudioClip) ? Clip(word) : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
	}

	private GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		roots.Add(root);
		return root;
	}

	private static GameObject Child(GameObject parent, string name, bool active)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	private static Sprite[] Sprites(params string[] names)
	{
		return names.Select(name => new Sprite { name = name }).ToArray();
	}

	private static string Name(UnityEngine.Object o)
	{
		// Uses Object's bool conversion, which is true for any non-null reference, so a null slot
		// reads "none".
		return o ? o.name : "none";
	}
}
