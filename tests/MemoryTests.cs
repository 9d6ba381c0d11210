/*
 * Plays the memory game through Play, finding clouds by position and each cloud's partner through
 * Pair. CloudsCount checks up to 21 positions, one more than the largest board of 20 tested here.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using math.Scripts.Application;
using math.Scripts.Pages.FindMatch;
using math.Scripts.Pages.Settings;
using NGUI.Scripts.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The memory game: pairs, a wrong pair, the reward and the board size.
	/// </summary>
	public class MemoryTests
	{
		private static Cloud CloudAt(int number)
		{
			return Scene.Find("Cloud", number).GetComponent<Cloud>();
		}

		private static int Position(Cloud cloud)
		{
			var i = 1;
			// The loop has no bound, so the cloud must still be on the board.
			while (Scene.Find("Cloud", i) != cloud.gameObject)
			{
				i++;
			}
			return i;
		}

		private static int CloudsCount()
		{
			return Enumerable.Range(1, 21).Count(n => Scene.Find("Cloud", n) != null);
		}

		[Fact]
		public void MatchingEveryPairFillsTheBarAndOpensThePuzzleAndABoardStartsFresh()
		{
			Play.Start();
			Assert.Contains("sound Sounds/en/findmatch", Play.Run("click Memory"));
			Assert.Equal(6, CloudsCount());
			var numbers = new List<string>();
			for (var pair = 1; pair <= 3; pair++)
			{
				var cloud = CloudAt(1);
				// Each round taps position 1 again, expecting it to hold a cloud not yet matched,
				// and then taps that cloud's pair.
				Play.Run("click Cloud#1", "click Cloud#" + Position(cloud.Pair));
				Assert.Equal(cloud.Label.text, cloud.Pair.Label.text);
				numbers.Add(cloud.Label.text);
				Assert.True(cloud.Lightning.activeSelf && cloud.Pair.Lightning.activeSelf);
				Play.Run("wait 0.6");
				// 0.6 seconds after a match both clouds are gone, leaving 4, then 2, then 0.
				Assert.Equal(6 - 2 * pair, CloudsCount());
				Assert.Equal(1f, Scene.Find("Star", pair).GetComponent<UISprite>().fillAmount);
			}
			Assert.Equal(3, numbers.Distinct().Count());
			Play.Run("wait 1");
			Assert.Contains(4, AppOptions.GetCurrentRewardActivity().Skip(1));
			Assert.NotNull(Scene.Find("Picture", 1));
			Play.Run("click Back");
			// Back starts a new board of six clouds.
			Assert.Equal(6, CloudsCount());
		}

		[Fact]
		public void AWrongPairStaysShownUntilTheNextTapHidesIt()
		{
			Play.Start();
			Play.Run("click Memory");
			var first = CloudAt(1);
			var wrong = Enumerable.Range(2, 5).Select(CloudAt).First(c => c != first.Pair);
			// Tapping cloud 1 twice leaves it shown, so the next tap, on a cloud that is not its
			// pair, makes a wrong pair.
			Play.Run("click Cloud#1", "click Cloud#1", "click Cloud#" + Position(wrong));
			Assert.True(first.Label.gameObject.activeSelf && wrong.Label.gameObject.activeSelf);
			// The third cloud may be the first one's pair; it only has to differ from the wrong
			// one.
			var third = Enumerable.Range(2, 5).Select(CloudAt).First(c => c != wrong);
			Play.Run("click Cloud#" + Position(third));
			Assert.False(first.Label.gameObject.activeSelf || wrong.Label.gameObject.activeSelf);
			Assert.True(third.Label.gameObject.activeSelf);
			// A wrong pair removes no clouds.
			Assert.Equal(6, CloudsCount());
		}

		[Fact]
		public void PaidDoneRebuildsTheBoardAtTheNewSize()
		{
			Play.Start(paid: true);
			Play.Run("click Memory", "click Settings", "wait 0.5", "click Radio#5");
			Assert.Contains("event changed_preferences_in_MemoryActivity", Play.Run("click Done", "wait 0.5"));
			Assert.Equal(EnumFindMatchSize.Size5X4, AppOptions.FindMatchSize);
			// Radio#5 chooses the 5×4 board, which holds 20 clouds.
			Assert.Equal(20, CloudsCount());
		}
	}
}
