/*
 * Awake fills the static fields that other code reads through the class, among them
 * NavigationController, which Back buttons and menu links look up when clicked. Start, which comes
 * after Awake, then opens StartPage, so StartPage must be set before the object becomes active.
 */
using Assets.FenvilorLib.Unity3D.FullVersionHelper;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Application
{
	/// <summary>
	/// The app's start: sets up navigation, resources, the store and promotions, then opens the
	/// start page.
	/// </summary>
	public class EntryPointBase : MonoBehaviour
	{
		public static EntryPointBase Current;
		public static NavigationControllerBase NavigationController;
		public static ResourcesLoader ResourcesLoader;
		public static FullVersionHelperComponentBase FullVersionHelper;
		public PromoNotifyManager PromoNotifyManager;
		public PageBase StartPage;

		public bool IsFullVersion
		{
			get { return FullVersionHelper.IsFullVersion; }
		}

		protected virtual void Awake()
		{
			Current = this;
			// Each Awake makes a new controller, whose constructor empties the static page stack
			// and sets CurrentPageIndex back to -1.
			NavigationController = new NavigationControllerBase();
			ResourcesLoader = new ResourcesLoader();
			FullVersionHelper = gameObject.AddComponent<FullVersionHelperComponentBase>();
			PromoNotifyManager = new PromoNotifyManager();
		}

		protected virtual void Start()
		{
			NavigationController.NavitageTo(StartPage);
		}
	}
}
