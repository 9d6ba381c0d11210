/*
 * Drives framework classes directly on bare GameObjects and advances time with Engine.Frame at 30
 * frames a second. The constructor resets the engine before each test. The assembly attribute
 * turns off parallel tests, because the engine, the navigation stack and Console's output are
 * static and shared.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.NGUI.ProgressTools;
using Assets.FenvilorLib.Unity3D.Popup;
using Assets.FenvilorLib.Unity3D.Timer;
using NGUI.Scripts.UI;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The framework rules that the jobs rest on.
	/// </summary>
	public class FrameworkTests
	{
		public FrameworkTests()
		{
			Engine.Reset();
		}

		private static void Run(float seconds)
		{
			// Math.Round turns seconds into frames: Run(1) gives 30 frames, and Run(0.5) gives 15.
			for (var i = 0; i < Math.Round(seconds * 30); i++)
			{
				Engine.Frame(1 / 30f);
			}
		}

		private class CountedPopUp : IPopUp
		{
			public int Closed;

			public void Close()
			{
				Closed++;
			}
		}

		[Fact]
		public void GoBackClosesThePopUpFirstAndNavigatingToAStackedPageReturnsToIt()
		{
			var pages = new List<PageBase>();
			foreach (var name in new[] { "A", "B", "C" })
			{
				var page = new GameObject(name);
				page.SetActive(false);
				pages.Add(page.AddComponent<PageBase>());
			}
			var navigation = new NavigationControllerBase();
			navigation.NavitageTo(pages[0]);
			navigation.NavitageTo(pages[1]);
			var popUp = new CountedPopUp();
			pages[1].PopUps.Add(popUp);

			// The first GoBack only closes the page's pop-up and leaves B shown. The second GoBack
			// returns to A and hides B.
			navigation.GoBack();
			Assert.Equal(1, popUp.Closed);
			Assert.True(pages[1].gameObject.activeSelf);
			navigation.GoBack();
			Assert.True(pages[0].gameObject.activeSelf);
			Assert.False(pages[1].gameObject.activeSelf);

			navigation.NavitageTo(pages[1]);
			navigation.NavitageTo(pages[2]);
			navigation.NavitageTo(pages[0]);
			// Navigating to a page already on the stack cuts the stack back to that page. That
			// leaves only A, at index 0, with C hidden.
			Assert.Equal(new[] { pages[0] }, NavigationControllerBase.Pages);
			Assert.Equal(0, NavigationControllerBase.CurrentPageIndex);
			Assert.False(pages[2].gameObject.activeSelf);
		}

		[Fact]
		public void TimerTicksOnceUnlessLoopedAndAHandlerMayRestartIt()
		{
			var timer = new GameObject("Timer").AddComponent<DispatcherTimer>();
			timer.Interval = TimeSpan.FromSeconds(0.1);
			var ticks = 0;
			// Restarting the timer from inside the first tick gives one more tick, so a timer that
			// is not looped ticks twice in a second.
			timer.Tick += delegate
			{
				if (++ticks == 1)
				{
					timer.Begin();
				}
			};
			timer.Begin();
			Run(1);
			Assert.Equal(2, ticks);

			timer.IsLooped = true;
			timer.Begin();
			Run(1);
			// ticks carries on from 2, so the range allows 8 to 11 more ticks at 0.1 seconds over
			// 30 frames.
			Assert.InRange(ticks, 10, 13);
		}

		[Fact]
		public void StoryboardChildStartsAtItsBeginTimeAndCompletedFollowsTheLast()
		{
			var storyboard = new GameObject("Storyboard").AddComponent<Storyboard>();
			var elapsed = 0f;
			float secondStarted = -1, completed = -1;
			var first = new DoubleAnimation { From = 0, To = 1, Duration = TimeSpan.FromSeconds(0.5) };
			var second = new DoubleAnimation { From = 1, To = 0, Duration = TimeSpan.FromSeconds(0.5), BeginTime = TimeSpan.FromSeconds(0.5) };
			var last = 0f;
			second.Tick += value =>
			{
				last = (float)value;
				// elapsed is advanced before each frame, so this records the end time of the frame
				// in which the second animation first ticks.
				if (secondStarted < 0)
				{
					secondStarted = elapsed;
				}
			};
			storyboard.Children.Add(first);
			storyboard.Children.Add(second);
			storyboard.Completed += delegate { completed = elapsed; };
			storyboard.Begin();
			for (var i = 0; i < 60; i++)
			{
				elapsed += 1 / 30f;
				Engine.Frame(1 / 30f);
			}
			// Each range allows about one frame (1/30 s) past the begin time or past the combined
			// durations. The second animation ends at its To value, 0.
			Assert.InRange(secondStarted, 0.5f, 0.55f);
			Assert.InRange(completed, 1f, 1.05f);
			Assert.Equal(0f, last);
		}

		[Fact]
		public void FillProgressFillsItsShareOfTheItems()
		{
			var prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			var item = new GameObject("Item");
			item.transform.parent = prefabs.transform;
			var bar = new GameObject("Bar").AddComponent<ProgressBar>();
			bar.ItemPrefab = item.AddComponent<UISprite>();
			bar.ItemsCount = 4;
			bar.DrawProgressItems();

			bar.FillProgress(0.625f, true);
			Run(1);
			var fills = new List<float>();
			for (var i = 0; i < bar.transform.childCount; i++)
			{
				fills.Add(bar.transform.GetChild(i).GetComponent<UISprite>().fillAmount);
			}
			// 0.625 of 4 items is 2.5: two items full, the third half full, the fourth empty.
			Assert.Equal(new[] { 1f, 1f, 0.5f, 0f }, fills);
		}
	}
}
