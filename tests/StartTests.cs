/*
 * Checks the start scene through Play: launch lands on the menu, Gallery opens and Back returns,
 * an unknown name is reported, and the LeapFrog menu has no Home.
 */
using Xunit;

namespace Tests
{
	/// <summary>
	/// The start: the menu, a page and back, and the LeapFrog build.
	/// </summary>
	public class StartTests
	{
		[Fact]
		public void StartsOnTheMenuAndGalleryOpensAndBackReturns()
		{
			// The analytics event must print directly before the promotion line.
			Assert.Contains("event GameMenuActivity\npromo: no promotions\n", Play.Start());
			Assert.StartsWith("Menu\n", Play.Run("show"));
			Assert.Contains("  Home\n", Play.Run("show"));

			Assert.StartsWith("Gallery\n  Back\n", Play.Run("click Gallery", "show"));
			Assert.Contains("\nMenu\n", Play.Run("click Back", "show"));
			Assert.Contains("nothing named Nothing is on the screen", Play.Run("click Nothing"));
		}

		[Fact]
		public void LeapFrogMenuHasNoHome()
		{
			Play.Start(leapFrog: true);
			Assert.DoesNotContain("Home", Play.Run("show"));
		}
	}
}
