/*
 * Wins rounds through Play and checks the reward that follows: the puzzle, the themes, the menu's
 * marks, the gallery's preview, the reset pop-up and the free version's locks. AppOptions is set
 * directly so each test starts from a given reward state.
 */
using Example;
using math.Scripts.Application;
using NGUI.Scripts.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Rewards: the puzzle, the next picture, the menu's marks, the gallery, reset and the locks.
	/// </summary>
	public class RewardTests
	{
		/// <summary>
		/// Follows the same winning steps as the exercise test: five correct answers with a second
		/// each, then two seconds for the reward.
		/// </summary>
		private static void WinCountingRound()
		{
			Play.Run("click Counting");
			for (var i = 0; i < 5; i++)
			{
				Play.Run("click Answer#" + ExerciseTests.Slot("Answer", true), "wait 1");
			}
			Play.Run("wait 2");
		}

		private static bool Shown(string name)
		{
			return Scene.Find(name, 1) != null;
		}

		[Fact]
		public void TheLastActivityCompletesTheRewardAndANewThemeStartsTheNext()
		{
			Play.Start();
			for (var activity = 1; activity <= 5; activity++)
			{
				// With activities 1 to 5 already recorded, counting (0) is the last one, so
				// winning it completes reward 0.
				AppOptions.SetCurrentRewardActivity(activity, false);
			}
			WinCountingRound();
			Assert.True(AppOptions.GetCompletedList()[0]);
			Assert.True(Shown("Theme1") && !Shown("Answers"));
			// In the free version the lock sits on Theme3.
			Assert.True(Scene.Find("Locked", 1).transform.parent.gameObject.name == "Theme3");

			Play.Run("click Theme3");
			Assert.True(Shown("BuyFull"));
			Play.Run("click Back", "click Theme2", "wait 0.5");
			Assert.True(Shown("Pulse"));
			Play.Run("wait 1");
			// The new theme starts the next picture, with pieces 1 and 6 both shown.
			Assert.Equal("Graphics/Rewards/Puzzles/1", Scene.Find("Picture", 1).GetComponent<UITexture>().mainTexture.name);
			Assert.True(Shown("Piece1") && Shown("Piece6"));

			Play.Run("click Back", "click Back");
			Assert.True(Shown("Menu") && !Shown("Check"));
			Play.Run("click Gallery", "click Reward1");
			// The gallery shows a completed reward with no material, and it has one again after
			// reset.
			Assert.Null(Scene.Find("Reward1", 1).GetComponent<UITexture>().material);
			Assert.Equal("Graphics/Rewards/RewardsMenu/RewardsItems/Reward1", Scene.Find("Preview", 1).GetComponent<UITexture>().mainTexture.name);
			Play.Run("click Preview");
			Assert.False(Shown("Preview"));
		}

		[Fact]
		public void AWonRoundMarksItsActivityOnTheMenuWithASound()
		{
			Play.Start();
			WinCountingRound();
			// Counting's piece is Piece1 (activity + 1), so it is gone while Piece2 stays.
			Assert.True(Shown("Piece2") && !Shown("Piece1"));
			Assert.Contains("sound Sounds/AchievementCompleted", Play.Run("click Menu", "wait 0.5"));
			Assert.Equal("Counting", Scene.Find("Check", 1).transform.parent.gameObject.name);
			Assert.False(Shown("Check#2"));
		}

		[Fact]
		public void TheFreeVersionBlocksLaterRewardsAndTheStoreAnswersUnpaid()
		{
			Play.Start();
			AppOptions.SetRewardCompleted(3);
			Play.Run("click Gallery", "click Reward2");
			// Reward 2 opens neither a preview nor the buy offer, while reward 4 does offer to
			// buy.
			Assert.False(Shown("Preview") || Shown("BuyFull"));
			Play.Run("click Reward4");
			// The store answers unpaid, so reward 4 stays locked and the pop-up closes.
			Assert.Contains("store: the purchase did not go through", Play.Run("click BuyFull"));
			Assert.True(Shown("Reward4") && Shown("Locked"));
			Assert.Null(Scene.Find("BuyFullPopUp", 1));
		}

		[Fact]
		public void ResetYesClearsTheRewardsAndNoOrBackKeepsThem()
		{
			Play.Start();
			AppOptions.SetCurrentRewardActivity(0, false);
			AppOptions.SetRewardCompleted(0);
			// No and Back both close the pop-up without clearing the rewards.
			Play.Run("click Gallery", "click Reset", "wait 0.5", "click No", "wait 0.5", "click Reset", "wait 0.5", "click Back", "wait 0.5");
			Assert.False(Shown("ResetPopUp"));
			Assert.True(AppOptions.GetCompletedList()[0]);
			Assert.Null(Scene.Find("Reward1", 1).GetComponent<UITexture>().material);

			Play.Run("click Reset", "wait 0.5", "click Yes", "wait 0.5");
			Assert.False(Shown("ResetPopUp"));
			Assert.NotNull(Scene.Find("Reward1", 1).GetComponent<UITexture>().material);
			// Yes leaves only 0 in the activity list and no mark on the menu.
			Assert.Equal(new[] { 0 }, AppOptions.GetCurrentRewardActivity());
			Play.Run("click Back");
			Assert.False(Shown("Check"));
		}
	}
}
