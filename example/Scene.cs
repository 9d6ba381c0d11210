// The start: it plays Unity's part. It builds the scene that Unity would load, runs frames and
// takes typed taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.NGUI.ProgressTools;
using Assets.FenvilorLib.Unity3D.Settings;
using Assets.FenvilorLib.Unity3D.Settings.ControlInit;
using math.Pages;
using math.Scripts;
using math.Scripts.Localizer;
using math.Scripts.Pages;
using math.Scripts.Pages.FindMatch;
using math.Scripts.Pages.FindSolution;
using math.Scripts.Pages.Rewards;
using math.Scripts.Pages.Settings;
using NGUI.Scripts.UI;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The game's scene, built as Unity loads it (every field set before any Awake runs), and the
	/// commands that drive it: show, click NAME[#N], wait SECONDS, quit.
	/// </summary>
	public static class Scene
	{
		/// <summary>
		/// Simulated time per frame: Engine.Frame advances by this much, and wait turns seconds
		/// into a frame count with it, so wait 1 runs 30 frames.
		/// </summary>
		private const float FrameSeconds = 1 / 30f;
		/// <summary>
		/// Parent of every page, of the prefab container and of the EntryPoint; show and Find walk
		/// only its children, so objects outside it can't be listed or clicked.
		/// </summary>
		private static GameObject _root;
		/// <summary>
		/// Templates live here; this child stays inactive, so show skips it with all it holds, and
		/// nothing in it can be clicked.
		/// </summary>
		private static GameObject _prefabs;
		/// <summary>
		/// Filled by BuildControlPrefabs and handed to every settings bar, so it must be built
		/// before any Bar call.
		/// </summary>
		private static GameObject[] _controlPrefabs;
		/// <summary>
		/// The star sprite each ProgressBar gets as its item prefab; it is set by
		/// BuildControlPrefabs, which must run before Progress.
		/// </summary>
		private static UISprite _progressItemPrefab;
		/// <summary>
		/// Set by BuildRewardPages and copied into each game page by GamePage; a game page built
		/// before it would get null.
		/// </summary>
		private static PuzzleAssemblyPage _puzzle;
		private static PuzzleSelectionPage _selection;

		public static void Main(string[] args)
		{
			// The flag may be anywhere among the arguments; its presence alone sets LeapFrog.
			Build(args.Contains("--leapfrog"));
			string line;
			// Stops at end of input or when Execute returns false, which happens after quit or
			// once a quit has been requested.
			while ((line = Console.ReadLine()) != null && Execute(line))
			{
			}
		}

		public static void Build(bool leapFrog)
		{
			Engine.Reset();
			_root = new GameObject("Scene");
			// Kept inactive while the scene is wired, so children created under it stay inactive
			// in the hierarchy until the root is switched on at the end.
			_root.SetActive(false);
			_prefabs = Child(_root, "Prefabs", false);
			// Must come before any page, because Bar and Progress read the prefab fields it sets.
			BuildControlPrefabs();

			var menu = Add<GameMenuPage>(_root, "Menu");
			// Pages start inactive; navigation switches on only the current one.
			menu.gameObject.SetActive(false);
			var buy = Page<PageBase>("Buy");
			var buyPopUp = Add<BuyFullPopUp>(buy.gameObject, "BuyFullPopUp");
			buyPopUp.BackgroundPage = buyPopUp.gameObject.AddComponent<UISprite>();
			buyPopUp.ButtonBuyFull = Add<UIButtonLockable>(buyPopUp.gameObject, "BuyFull");
			// Must run before ExercisePage, FormulaPage and BuildMemoryPage, which go through
			// GamePage and read _puzzle and _selection.
			BuildRewardPages(menu, buy);
			var gallery = BuildGallery(buy);
			var memory = BuildMemoryPage();

			// The second argument is the activity index: Counting 0, Addition 1, Subtraction 2,
			// Advanced 3, Memory 4, MaxMin 5.
			var counting = ExercisePage<CountingPage>("Counting", 0);
			counting.ItemsParent = Child(counting.gameObject, "Items").transform;
			var item = Add<UISprite>(_prefabs, "Apple");
			item.width = item.height = 100;
			counting.ItemPrefab = item.gameObject;
			counting.ButtonSettingsBar = Add<UIButtonLockable>(counting.gameObject, "Settings");
			counting.CountingSettings = Bar<CountingSettings>(counting.gameObject);
			var addition = FormulaPage<AdditionPage>("Addition", 1);
			addition.ButtonSettingsBar = Add<UIButtonLockable>(addition.gameObject, "Settings");
			addition.AdditionSettings = Bar<AdditionSettings>(addition.gameObject);
			// Answers on this page are named Balloon, so they are clicked as Balloon#1 to
			// Balloon#4.
			var minMax = ExercisePage<FindMaxMinPage>("MaxMin", 5, "Balloon");
			minMax.ButtonSettingsBar = Add<UIButtonLockable>(minMax.gameObject, "Settings");
			minMax.FindMaxMinSettings = Bar<FindMaxMinSettings>(minMax.gameObject);
			var countButtons = Add<SettingsTripleButtonSimple>(_prefabs, "BalloonsCount");
			countButtons.ButtonSimple = new UIButtonSimple[3];
			for (var i = 0; i < countButtons.ButtonSimple.Length; i++)
			{
				// The three buttons are all named Count and are labelled 2, 3 and 4 (i + 2); each
				// gets a hidden Check child.
				countButtons.ButtonSimple[i] = Label(countButtons.gameObject, "Count", (i + 2).ToString()).gameObject.AddComponent<UIButtonSimple>();
				Mark(countButtons.ButtonSimple[i].gameObject);
			}
			// The triple-button object sits under _prefabs, so it is only a template and never
			// shows itself.
			minMax.FindMaxMinSettings.TripleButtonSimplePrefab = countButtons.gameObject;
			menu.MinMaxPage = minMax;

			// Each mark's index equals the ActivityIndex of its page: 0 for Counting up to 4 for
			// Memory, and 5 for the MaxMin page, whose mark hangs under the Max button.
			menu.CheckMarks = new GameObject[6];
			menu.CheckMarks[0] = Mark(Link(menu, "Counting", counting));
			menu.CheckMarks[1] = Mark(Link(menu, "Addition", addition));
			menu.CheckMarks[2] = Mark(Link(menu, "Subtraction", FormulaPage<SubtractionPage>("Subtraction", 2)));
			menu.CheckMarks[3] = Mark(Link(menu, "Advanced", FormulaPage<AdvancedExercisePage>("Advanced", 3)));
			menu.CheckMarks[4] = Mark(Link(menu, "Memory", memory));
			// Max and Min get no Click handler here; the menu receives the MaxMin page through
			// MinMaxPage instead of through a Link.
			menu.MaxButton = Add<UIButtonSimple>(menu.gameObject, "Max");
			menu.CheckMarks[5] = Mark(menu.MaxButton.gameObject);
			menu.MinButton = Add<UIButtonSimple>(menu.gameObject, "Min");
			// Gallery gets a link but no check mark, so CheckMarks keeps just its six activity
			// slots.
			Link(menu, "Gallery", gallery);
			menu.HomeButton = Child(menu.gameObject, "Home");
			// Home is a bare child that is given a button afterwards; a click on it calls
			// Application.Quit.
			menu.HomeButton.AddComponent<UIButtonSimple>().Click += delegate { UnityEngine.Application.Quit(); };

			// Added last, with StartPage set before activation because Start navigates to it. Back
			// buttons and links read EntryPointBase.NavigationController only when clicked, so
			// they can be wired before Awake creates it.
			var entryPoint = Add<EntryPoint>(_root, "EntryPoint");
			entryPoint.StartPage = menu;
			entryPoint.LeapFrog = leapFrog;
			// Switching the root on lets the built scene wake with every field already set; one
			// frame then runs before any command is read.
			_root.SetActive(true);
			Engine.Frame(FrameSeconds);
		}

		/// <summary>
		/// Runs one command and then its frames; false once the program is to stop.
		/// </summary>
		public static bool Execute(string command)
		{
			// At most two parts: the command word and the rest as written, so "click Reward1"
			// gives click and Reward1, and a name keeps any inner spaces.
			var words = command.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			// Every command but quit and a blank line runs at least this one frame, including show
			// and the help text.
			var frames = 1;
			float seconds;
			if (words.Length == 0)
			{
				// A blank line runs no frame and keeps the program going.
				return true;
			}
			if (words[0] == "quit")
			{
				// Stops at once, without running a frame.
				return false;
			}
			if (words[0] == "show")
			{
				// Prints each visible object on its own line, indented two spaces per level and
				// followed by Describe's summary.
				foreach (var pair in ActiveObjects(_root.transform, ""))
				{
					Console.WriteLine(pair.Value + pair.Key.name + Describe(pair.Key));
				}
			}
			else if (words[0] == "click")
			{
				Click(words.Length > 1 ? words[1] : "");
			}
			else if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				// The number is read with a dot as the decimal point and rounded to whole frames:
				// wait 0.5 is 15 frames, wait 0.01 rounds to 0 and runs none, and a negative time
				// also runs none.
				frames = (int)Math.Round(seconds / FrameSeconds);
			}
			else
			{
				// An unknown word, or a wait without a readable number, prints the command list
				// and still runs one frame.
				Console.WriteLine("commands: show, click NAME, click NAME#N, wait SECONDS, quit");
			}
			// Frames stop as soon as Engine reports a quit request, even in the middle of a long
			// wait.
			for (var i = 0; i < frames && !Engine.QuitRequested; i++)
			{
				Engine.Frame(FrameSeconds);
			}
			// False here ends Main's loop.
			return !Engine.QuitRequested;
		}

		/// <summary>
		/// The number-th active object of that name, counted from 1 in the order show prints them.
		/// </summary>
		public static GameObject Find(string name, int number)
		{
			// This is the same walk as show, so the numbers match its listing. Skip(number - 1)
			// makes 1 the first match, 0 or less also gives the first, and a number past the last
			// match gives null.
			return ActiveObjects(_root.transform, "").Select(pair => pair.Key).Where(go => go.name == name)
				.Skip(number - 1).FirstOrDefault();
		}

		private static void Click(string target)
		{
			// The last # splits name from number: "Answer#3" gives Answer and 3. "Back" gives Back
			// and 1. "Back#x", with no number after the #, is looked up whole as the name "Back#x"
			// with number 1.
			var hash = target.LastIndexOf('#');
			int number;
			if (hash < 0 || !int.TryParse(target.Substring(hash + 1), out number))
			{
				hash = target.Length;
				number = 1;
			}
			var found = Find(target.Substring(0, hash), number);
			if (found == null)
			{
				Console.WriteLine("nothing named " + target + " is on the screen");
				return;
			}
			// SendMessage reaches the private OnClick of UIButtonSimpleBase on that object, which
			// raises its Click event.
			found.SendMessage("OnClick");
		}

		/// <summary>
		/// Depth-first, parent before children; an inactive child is skipped with its whole
		/// subtree, so hidden check marks, pages not navigated to and the prefabs never appear.
		/// </summary>
		private static IEnumerable<KeyValuePair<GameObject, string>> ActiveObjects(Transform parent, string indent)
		{
			for (var i = 0; i < parent.childCount; i++)
			{
				var child = parent.GetChild(i).gameObject;
				// activeSelf is enough here because the children of an inactive object are never
				// visited.
				if (!child.activeSelf)
				{
					continue;
				}
				yield return new KeyValuePair<GameObject, string>(child, indent);
				foreach (var pair in ActiveObjects(child.transform, indent + "  "))
				{
					yield return pair;
				}
			}
		}

		/// <summary>
		/// Builds the suffix that show prints after the name: label text in quotes, texture name in
		/// brackets, material name in parentheses, then sprite fill; a star sprite at half fill
		/// with no material ends in " fill 0.5".
		/// </summary>
		private static string Describe(GameObject go)
		{
			var text = "";
			var label = go.GetComponent<UILabel>();
			if (label != null && label.enabled)
			{
				text += " \"" + label.text + "\"";
			}
			var texture = go.GetComponent<UITexture>();
			if (texture != null && texture.enabled && texture.mainTexture != null)
			{
				text += " [" + texture.mainTexture.name + "]";
			}
			var widget = go.GetComponent<UIWidget>();
			if (widget != null && widget.material != null)
			{
				text += " (" + widget.material.name + ")";
			}
			var sprite = go.GetComponent<UISprite>();
			if (sprite != null)
			{
				// Invariant culture keeps the decimal point a dot in the output.
				text += " fill " + sprite.fillAmount.ToString(CultureInfo.InvariantCulture);
			}
			return text;
		}

		/// <summary>
		/// Every built object goes through here; each new child is appended after its siblings, so
		/// creation order is the order that show and Find see.
		/// </summary>
		private static GameObject Child(GameObject parent, string name, bool active = true)
		{
			var child = new GameObject(name);
			child.transform.parent = parent.transform;
			child.SetActive(active);
			return child;
		}

		private static T Add<T>(GameObject parent, string name) where T : Component, new()
		{
			return Child(parent, name).AddComponent<T>();
		}

		private static UILabel Label(GameObject parent, string name, string text)
		{
			var label = Add<UILabel>(parent, name);
			label.text = text;
			return label;
		}

		/// <summary>
		/// A page, inactive until navigated to, with its Back button as its first child.
		/// </summary>
		private static T Page<T>(string name) where T : PageBase, new()
		{
			var page = Add<T>(_root, name);
			page.gameObject.SetActive(false);
			// Back is created before anything else on the page; its handler looks up the
			// navigation controller only when clicked.
			Add<UIButtonSimple>(page.gameObject, "Back").Click += delegate { EntryPointBase.NavigationController.GoBack(); };
			return page;
		}

		private static T GamePage<T>(string name, int activityIndex) where T : MathGamesPageBase, new()
		{
			var page = Page<T>(name);
			page.ActivityIndex = activityIndex;
			page.PuzzleAssemblyPage = _puzzle;
			page.PuzzleSelectionPage = _selection;
			return page;
		}

		/// <summary>
		/// A game page with four answers and a progress bar.
		/// </summary>
		private static T ExercisePage<T>(string name, int activityIndex, string answerName = "Answer") where T : FindSolutionBase, new()
		{
			var page = GamePage<T>(name, activityIndex);
			page.AnswerSet = Add<AnswerSet>(page.gameObject, "Answers");
			page.AnswerSet.Answers = new AnswerController[4];
			for (var i = 0; i < page.AnswerSet.Answers.Length; i++)
			{
				// All four answers share one name, so show lists them in order and Answer#1 to
				// Answer#4 picks them; each answer's text label sits on the answer's own object.
				page.AnswerSet.Answers[i] = Add<AnswerController>(page.AnswerSet.gameObject, answerName);
				page.AnswerSet.Answers[i].Text = page.AnswerSet.Answers[i].gameObject.AddComponent<UILabel>();
			}
			page.ProgressBar = Progress(page.gameObject);
			return page;
		}

		/// <summary>
		/// An exercise page with a formula: its three parts, "=" and the answer.
		/// </summary>
		private static T FormulaPage<T>(string name, int activityIndex) where T : FindSolutionBase, new()
		{
			var page = ExercisePage<T>(name, activityIndex);
			var formula = Add<FormulaSet>(page.gameObject, "Formula");
			// The parts are created in array order, so Part#1 to Part#3 match Parts[0] to
			// Parts[2].
			formula.Parts = new[] { Label(formula.gameObject, "Part", ""), Label(formula.gameObject, "Part", ""), Label(formula.gameObject, "Part", "") };
			Label(formula.gameObject, "Equals", "=");
			formula.Answer = Label(formula.gameObject, "Result", "?");
			// A non-public [SerializeField] field, set as the inspector sets it.
			typeof(FindSolutionBase).GetField("FormulaSet", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, formula);
			return page;
		}

		private static GameObject Link(PageBase from, string name, PageBase to)
		{
			// The target page is captured in the handler and navigated to on click.
			var button = Add<UIButtonSimple>(from.gameObject, name);
			button.Click += delegate { EntryPointBase.NavigationController.NavitageTo(to); };
			return button.gameObject;
		}

		/// <summary>
		/// A check mark under a button, hidden.
		/// </summary>
		private static GameObject Mark(GameObject button)
		{
			// Returns the Check object, not the button, which is what CheckMarks stores.
			return Child(button, "Check", false);
		}

		private static ProgressBar Progress(GameObject parent)
		{
			// ItemsCount is not set here, so the bar holds no items until something sets it and
			// calls DrawProgressItems.
			var bar = Add<ProgressBar>(parent, "Progress");
			bar.ItemPrefab = _progressItemPrefab;
			return bar;
		}

		private static T Bar<T>(GameObject page) where T : SettingsBar, new()
		{
			var bar = Add<T>(page, "SettingsBar");
			// Bars start hidden, so neither the bar nor its controls appear in show until
			// something activates it.
			bar.gameObject.SetActive(false);
			bar.SettingsHelper = Add<SettingsHelper>(bar.gameObject, "Controls");
			// Every bar's helper is given the same array instance, not a copy.
			bar.SettingsHelper.ControlPrefabs = _controlPrefabs;
			return bar;
		}

		/// <summary>
		/// The prefabs of the settings bars' controls and of the progress items.
		/// </summary>
		private static void BuildControlPrefabs()
		{
			_progressItemPrefab = Add<UISprite>(_prefabs, "Star");
			var title = Add<TitleButton>(_prefabs, "Title");
			title.UIButtonSimple = title.gameObject.AddComponent<UIButtonSimple>();
			title.Localizer = title.gameObject.AddComponent<LabelLocalizer>();
			title.Label = title.gameObject.AddComponent<UILabel>();
			var radio = Add<UIButtonSimple>(_prefabs, "Radio");
			radio.gameObject.AddComponent<UILabel>();
			// Each radio button template carries a hidden Check child.
			Child(radio.gameObject, "Check", false);
			var radios = Add<RadioButtonGroup>(_prefabs, "Radios");
			radios.RadioButtonPrefab = radio;
			var caption = Add<SettingsLabel>(_prefabs, "Caption");
			caption.Localizer = caption.gameObject.AddComponent<LabelLocalizer>();
			caption.Label = caption.gameObject.AddComponent<UILabel>();
			var done = Add<DoneButton>(_prefabs, "Done");
			done.UIButtonSimple = done.gameObject.AddComponent<UIButtonSimple>();
			// The order is title, radio group, caption, done, and every helper receives this same
			// order.
			_controlPrefabs = new[] { title.gameObject, radios.gameObject, caption.gameObject, done.gameObject };
		}

		private static void BuildRewardPages(GameMenuPage menu, PageBase buy)
		{
			_puzzle = Page<PuzzleAssemblyPage>("Puzzle");
			_puzzle.MenuPage = menu;
			_puzzle.MenuButton = Add<UIButtonSimple>(_puzzle.gameObject, "Menu");
			_puzzle.Picture = Add<UITexture>(_puzzle.gameObject, "Picture");
			// Enumerable.Range(1, 6) yields 1 to 6, so the pieces are Piece1 to Piece6.
			_puzzle.Pieces = Enumerable.Range(1, 6).Select(i => Child(_puzzle.gameObject, "Piece" + i)).ToArray();

			_selection = Page<PuzzleSelectionPage>("Selection");
			_selection.BuyFullVersionPage = buy;
			_selection.Themes = new RewardThemeItemController[4];
			for (var i = 0; i < _selection.Themes.Length; i++)
			{
				var theme = _selection.Themes[i] = Add<RewardThemeItemController>(_selection.gameObject, "Theme" + (i + 1));
				theme.ButtonSimple = theme.gameObject.AddComponent<UIButtonSimple>();
				theme.MainBackground = Add<UITexture>(theme.gameObject, "Picture");
				// Theme names count from 1 but textures from 0: Theme1 loads
				// Graphics/Rewards/Themes/0.
				theme.MainBackground.mainTexture = Resources.Load<Texture>("Graphics/Rewards/Themes/" + i);
				theme.FakeBackground = Add<UITexture>(theme.gameObject, "Pulse");
				// The pulse texture and the Locked object start hidden, so show leaves them out.
				theme.FakeBackground.gameObject.SetActive(false);
				theme.LockedObject = Child(theme.gameObject, "Locked", false);
			}
		}

		private static RewardsGalleryPage BuildGallery(PageBase buy)
		{
			var gallery = Page<RewardsGalleryPage>("Gallery");
			gallery.BuyFullVersionPage = buy;
			gallery.GrayScaleMaterial = Resources.Load<Material>("Materials/GrayScale");
			gallery.ResetButton = Add<UIButtonLockable>(gallery.gameObject, "Reset");
			gallery.Background = Child(gallery.gameObject, "Background");
			gallery.RewardsItems = new GalleryRewardItem[4];
			for (var i = 0; i < gallery.RewardsItems.Length; i++)
			{
				var item = gallery.RewardsItems[i] = Add<GalleryRewardItem>(gallery.gameObject, "Reward" + (i + 1));
				item.RewardName = "Reward" + (i + 1);
				item.Texture = item.gameObject.AddComponent<UITexture>();
				// The texture path ends in the reward's own name, so Reward1 loads
				// Graphics/Rewards/RewardsMenu/Reward1.
				item.Texture.mainTexture = Resources.Load<Texture>("Graphics/Rewards/RewardsMenu/" + item.RewardName);
				item.LockedObject = Child(item.gameObject, "Locked", false);
			}
			gallery.ImagePreviewUITexture = Add<UITexture>(gallery.gameObject, "Preview");
			gallery.ImagePreviewUITexture.gameObject.SetActive(false);
			// The hover button sits on the preview object itself, so it can be clicked only while
			// the preview is active.
			gallery.ImagePreviewHoverButton = gallery.ImagePreviewUITexture.gameObject.AddComponent<UIButtonSimple>();

			// The reset pop-up is a template under _prefabs; its Question label doubles as
			// BackgroundTransform, and Yes and No are children of that label.
			var popUp = gallery.ResetPopUpPrefab = Add<ResetPopUpController>(_prefabs, "ResetPopUp");
			popUp.HoverSprite = Add<UISprite>(popUp.gameObject, "Hover");
			popUp.BackgroundTransform = Label(popUp.gameObject, "Question", "Reset the rewards?").transform;
			popUp.ButtonYes = Add<UIButtonSimple>(popUp.BackgroundTransform.gameObject, "Yes");
			popUp.ButtonNo = Add<UIButtonSimple>(popUp.BackgroundTransform.gameObject, "No");
			return gallery;
		}

		private static MemoryPage BuildMemoryPage()
		{
			var memory = GamePage<MemoryPage>("Memory", 4);
			// GetChild(0) is the Back button, because Page adds it before anything else.
			memory.ButtonBack = memory.transform.GetChild(0).gameObject;
			memory.ButtonSettings = Add<UIButtonLockable>(memory.gameObject, "Settings");
			memory.CloudsContainer = Child(memory.gameObject, "Clouds").transform;
			memory.SunsContainer = Child(memory.gameObject, "Suns", false);
			memory.ProgressBar = Progress(memory.gameObject);
			memory.MemorySettings = Bar<FindMatchSettings>(memory.gameObject);
			// The cloud template, with its Number label and hidden Lightning, sits under _prefabs
			// rather than under the memory page.
			memory.CloudPrefab = Add<Cloud>(_prefabs, "Cloud");
			memory.CloudPrefab.Label = Add<UILabel>(memory.CloudPrefab.gameObject, "Number");
			memory.CloudPrefab.Lightning = Child(memory.CloudPrefab.gameObject, "Lightning", false);
			return memory;
		}
	}
}
