/*
 * Plays the balloon exercise through Play and checks each task's balloons against
 * FindSolutionBase.CorrectAnswer. Sounds are found in the text Play.Run returns, where each played
 * clip appears as "sound " followed by its resource path.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using math.Scripts.Application;
using math.Scripts.Pages;
using math.Scripts.Pages.Settings;
using NGUI.Scripts.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The balloon game: the largest or smallest answer, the balloon count, the spoken task.
	/// </summary>
	public class BalloonTests
	{
		private static int[] Balloons()
		{
			// Positions without a balloon are skipped, and int.Parse throws if a label is not a
			// whole number.
			return Enumerable.Range(1, 4).Select(n => Scene.Find("Balloon", n)).Where(b => b != null)
				.Select(b => int.Parse(b.GetComponent<UILabel>().text)).ToArray();
		}

		[Theory]
		[InlineData("Max")]
		[InlineData("Min")]
		public void TheLargestOrSmallestIsTheAnswerAndBackKeepsTheType(string type)
		{
			Play.Start();
			Assert.Contains("sound Sounds/en/find" + type.ToLower(), Play.Run("click " + type));
			for (var i = 0; i < 5; i++)
			{
				Assert.Equal(2, Balloons().Distinct().Count());
				// Max wants the largest label and Min the smallest. The correct balloon is then
				// tapped, and the one-second wait lets the next task appear.
				Assert.Equal(type == "Max" ? Balloons().Max() : Balloons().Min(), FindSolutionBase.CorrectAnswer);
				Assert.Contains("sound Sounds/en/correct", Play.Run("click Balloon#" + ExerciseTests.Slot("Balloon", true), "wait 1"));
			}
			Play.Run("wait 2");
			// Five correct answers plus two more seconds end the round, which records activity 5
			// for the reward.
			Assert.Contains(5, AppOptions.GetCurrentRewardActivity());
			Play.Run("click Back");
			Assert.Equal(type == "Max" ? Balloons().Max() : Balloons().Min(), FindSolutionBase.CorrectAnswer);
		}

		[Fact]
		public void PaidDoneSetsTheBalloonCountAndRange()
		{
			Play.Start(paid: true);
			Play.Run("click Min", "click Settings", "wait 0.5", "click Radio#4", "click Count#3");
			Assert.Contains("event changed_preferences_in_ChooseMinNumberActivity", Play.Run("click Done", "wait 0.5"));
			Assert.Equal(EnumCompareRange.From1To99, AppOptions.CompareRange);
			Assert.Equal(4, Balloons().Distinct().Count());
		}

		[Fact]
		public void TheSpokenTaskRepeatsItsCountThenStopsAndEndsWithThePage()
		{
			Play.Start();
			Assert.Equal(3, Regex.Matches(Play.Run("click Max", "wait 30"), "findmax").Count);
			// Leaving a second after the first findmax and then waiting 20 seconds adds no repeat,
			// so the repeats end with the page.
			Assert.Single(Regex.Matches(Play.Run("click Back", "click Max", "wait 1", "click Back", "wait 20"), "findmax"));
		}
	}
}
