/*
 * Plays the counting, addition, subtraction and advanced pages through Play and checks what each
 * one asks against FindSolutionBase.CorrectAnswer. Slot and Asked read the screen, and RewardTests
 * reuses Slot to win a round. The option tests compare two versions. In the free version, Done or
 * the title puts back a small range. In the paid version, Done saves the choice and starts a new
 * exercise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Example;
using math.Scripts.Application;
using math.Scripts.Pages;
using math.Scripts.Pages.Settings;
using NGUI.Scripts.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The exercise pages: a round to the reward, and the rules of their options.
	/// </summary>
	public class ExerciseTests
	{
		/// <summary>
		/// The position, from 1, of the first answer that is (or is not) the correct one.
		/// </summary>
		public static int Slot(string name, bool correct)
		{
			// The loop has no upper bound, so a matching answer must be on screen. Labels are
			// compared as text with the answer's ToString. With labels 3, 5 and 4 and answer 5,
			// correct gives 2 and not correct gives 1.
			for (var i = 1; ; i++)
			{
				if ((Scene.Find(name, i).GetComponent<UILabel>().text == FindSolutionBase.CorrectAnswer.ToString()) == correct)
				{
					return i;
				}
			}
		}

		/// <summary>
		/// What the screen asks: the number of items, or the value of the formula.
		/// </summary>
		private static int Asked()
		{
			if (Scene.Find("Apple", 1) != null)
			{
				return Enumerable.Range(1, 10).Count(n => Scene.Find("Apple", n) != null);
			}
			// Formula pages show three parts, such as 3, + and 4, which join to "3+4".
			// DataTable.Compute evaluates that string to 7.
			var formula = string.Concat(Enumerable.Range(1, 3).Select(n => Scene.Find("Part", n).GetComponent<UILabel>().text));
			return Convert.ToInt32(new DataTable().Compute(formula, null));
		}

		[Theory]
		[InlineData("Counting", 0)]
		[InlineData("Addition", 1)]
		[InlineData("Subtraction", 2)]
		[InlineData("Advanced", 3)]
		public void FiveCorrectAnswersFillTheBarAndOpenThePuzzle(string page, int activity)
		{
			Play.Start();
			Play.Run("click " + page);
			// A wrong answer comes first and plays the incorrect sound before the five correct
			// ones.
			Assert.Contains("sound Sounds/en/incorrect", Play.Run("click Answer#" + Slot("Answer", false)));
			var asked = new List<int>();
			for (var i = 1; i <= 5; i++)
			{
				Assert.Equal(FindSolutionBase.CorrectAnswer, Asked());
				Assert.True(FindSolutionBase.CorrectAnswer >= 0);
				asked.Add(FindSolutionBase.CorrectAnswer);
				Assert.Contains("sound Sounds/en/correct", Play.Run("click Answer#" + Slot("Answer", true), "wait 1"));
				Assert.Equal(1f, Scene.Find("Star", i).GetComponent<UISprite>().fillAmount);
				// Star i is full after the i-th answer, while star 5 stays empty until the fifth.
				Assert.Equal(i < 5 ? 0f : 1f, Scene.Find("Star", 5).GetComponent<UISprite>().fillAmount);
			}
			Play.Run("wait 2");
			Assert.NotNull(Scene.Find("Picture", 1));
			Assert.Null(Scene.Find("Piece" + (activity + 1), 1));
			// The puzzle piece numbered activity + 1 is gone, and the activity appears after the
			// list's first entry.
			Assert.Contains(activity, AppOptions.GetCurrentRewardActivity().Skip(1));
			Play.Run("click Back");
			Assert.NotNull(Scene.Find("Answers", 1));
			if (page == "Counting")
			{
				// Five counting tasks in the free range give 1 to 5, each once.
				Assert.Equal(new[] { 1, 2, 3, 4, 5 }, asked.OrderBy(n => n));
			}
		}

		[Fact]
		public void FreeVersionForcesTheRangesAndDoneKeepsThem()
		{
			Play.Start();
			AppOptions.CountningRange = EnumCountingRange.From1To10;
			AppOptions.AdditionRange = EnumAdditionRange.From0To10;
			Play.Run("click Counting", "click Settings", "wait 0.5", "click Radio#3", "click Done", "wait 0.5");
			// Radio#3 is not kept: the free version puts counting back to 1–5, and the settings
			// bar stays open until Back.
			Assert.Equal(EnumCountingRange.From1To5, AppOptions.CountningRange);
			Assert.NotNull(Scene.Find("SettingsBar", 1));
			Play.Run("click Back", "wait 0.5");
			Assert.Null(Scene.Find("SettingsBar", 1));

			Play.Run("click Back", "click Addition", "click Settings", "wait 0.5", "click Title", "wait 0.5");
			// Tapping the title closes the settings and, in the free version, sets addition to
			// 0–5.
			Assert.Equal(EnumAdditionRange.From0To5, AppOptions.AdditionRange);
			Assert.Null(Scene.Find("SettingsBar", 1));
			Play.Run("click Settings", "wait 0.5", "click Title", "wait 0.5");
			Assert.Null(Scene.Find("SettingsBar", 1));
			Assert.NotNull(Scene.Find("Formula", 1));
		}

		[Fact]
		public void PaidDoneSavesTheOptionAndStartsANewExerciseWithIt()
		{
			Play.Start(paid: true);
			Play.Run("click Counting", "click Settings", "wait 0.5", "click Radio#2");
			var oldItem = Scene.Find("Apple", 1);
			Assert.Contains("event changed_preferences_in_CountingActivity", Play.Run("click Done", "wait 0.5"));
			Assert.Equal(EnumCountingRange.From5To10, AppOptions.CountningRange);
			Assert.Null(Scene.Find("SettingsBar", 1));
			Assert.False(oldItem.activeInHierarchy);
			Assert.InRange(Asked(), 5, 10);
		}
	}
}
