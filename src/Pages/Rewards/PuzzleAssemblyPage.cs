using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using math.Scripts.Application;
using NGUI.Scripts.UI;
using UnityEngine;

namespace math.Scripts.Pages.Rewards
{
	/// <summary>
	/// The current reward's picture under one piece per activity; the piece of each activity done
	/// is taken away.
	/// </summary>
	public class PuzzleAssemblyPage : PageBase
	{
		private const string PuzzlesPath = "Graphics/Rewards/Puzzles/";

		public UITexture Picture;
		public GameObject[] Pieces;
		public UIButtonSimple MenuButton;
		public PageBase MenuPage;

		protected override void Awake()
		{
			base.Awake();
			// True asks the menu for the sound of a new check mark.
			MenuButton.Click += delegate { EntryPointBase.NavigationController.NavitageTo(MenuPage, true); };
		}

		public override void OnNavigatedTo(object arg)
		{
			base.OnNavigatedTo(arg);
			LoadCurrentRewardProgress();
		}

		/// <summary>
		/// Shows the current reward's progress; once every activity is done the reward is recorded
		/// as completed and true is returned.
		/// </summary>
		public bool LoadCurrentRewardProgress()
		{
			var acts = AppOptions.GetCurrentRewardActivity();
			var reward = acts[0];
			acts.RemoveAt(0);
			Picture.mainTexture = EntryPointBase.ResourcesLoader.Load<Texture>(PuzzlesPath + reward);
			for (var i = 0; i < Pieces.Length; i++)
			{
				Pieces[i].SetActive(!acts.Contains(i));
			}
			if (acts.Count < Pieces.Length)
			{
				return false;
			}
			AppOptions.SetRewardCompleted(reward);
			return true;
		}
	}
}
