using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;

namespace Assets.FenvilorLib.Unity3D.Application
{
	/// <summary>
	/// Page navigation over a back stack; Back closes the current page's last popup first.
	/// </summary>
	public class NavigationControllerBase
	{
		public static List<PageBase> Pages;
		public static int CurrentPageIndex;

		public NavigationControllerBase()
		{
			Pages = new List<PageBase>();
			CurrentPageIndex = -1;
		}

		/// <summary>
		/// A page already in the stack is returned to and the pages above it are dropped; any other
		/// page is pushed.
		/// </summary>
		public void NavitageTo(PageBase page, object arg = null)
		{
			if (CurrentPageIndex >= 0)
			{
				var oldPage = Pages[CurrentPageIndex];
				oldPage.OnNavigatedFrom();
				oldPage.gameObject.SetActive(false);
				oldPage.OnNavigatedFromCompleted();
			}
			var index = Pages.IndexOf(page);
			if (index >= 0)
			{
				Pages.RemoveRange(index + 1, Pages.Count - index - 1);
			}
			else
			{
				Pages.Add(page);
			}
			CurrentPageIndex = Pages.Count - 1;
			page.gameObject.SetActive(true);
			page.OnNavigatedTo(arg);
			page.OnNavigatedToCompleted();
		}

		public void GoBack()
		{
			var popUps = Pages[CurrentPageIndex].PopUps;
			if (popUps.Count > 0)
			{
				var popUp = popUps[popUps.Count - 1];
				popUps.RemoveAt(popUps.Count - 1);
				popUp.Close();
			}
			else if (CurrentPageIndex > 0)
			{
				NavitageTo(Pages[CurrentPageIndex - 1]);
			}
		}
	}
}
