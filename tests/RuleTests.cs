using Xunit;

namespace LeagueBotDiscord.Tests
{
	public class RuleTests
	{
		[Fact]
		public void ChampFindMatchesWholeNamesInAnyCase()
		{
			Assert.Equal("Miss_Fortune", Champ.champs[Champ.Find("MISS_fortune")].name);
			Assert.Equal(-1, Champ.Find("Miss Fortune"));
			Assert.Equal(-1, Champ.Find("Ahr"));
			Assert.Equal("Mordekaiser", Champ.champs[Champ.Find("Mordekaiser")].name);
			Assert.Equal("Thresh", Champ.champs[Champ.Find("Thresh")].name);
		}

		[Fact]
		public void InsertInfoIntoLeavesEmptyRolesBlankAndFillsNameLast()
		{
			// Support index 1 gives Ahri, unset roles come out blank, and the name is filled after
			// the roles, so its [top] stays literal while its [desc] is replaced.
			var comp = new Comp() { top = -1, Jungle = -1, mid = -1, bot = -1, Support = 1, name = "[top] [desc]", desc = "far" };
			Assert.Equal("[top] far|      |<:AhriSquare:362706596226269206>", comp.InsertInfoInto("[name]|[top]|[sup]"));
		}
	}
}
