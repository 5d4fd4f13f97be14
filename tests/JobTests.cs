/*
 * Drives the bot end to end: each test types chat lines through the fixture and compares the bot's
 * next post with the exact text expected. xUnit gives the whole class one fixture, so every test
 * talks to the same bot process and database. That is why each test uses its own user and team
 * names: teams, invites and compositions left by one test must not change another's answers. Say
 * reads posts strictly in order, so every command that gets an answer must be read with Say, even
 * when its text isn't checked; otherwise later asserts would receive the wrong post.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace LeagueBotDiscord.Tests
{
	/// <summary>
	/// One test a job, typed into the stand-in as users would; each test has its own user names.
	/// </summary>
	public class JobTests : IClassFixture<BotFixture>
	{
		/// <summary>
		/// Replies shared by several tests, compared character for character.
		/// </summary>
		const string noTeam = "You are not member of a team do ! team create [name] to create one";
		const string notOwner = "You are not the owner of this team, you need to be the owner of youre team to run this command";
		const string noInvite = "Team dosen't exist, haven't invited you or you mistyped the name";
		/// <summary>
		/// How the bot's posts show Ahri and Amumu in a composition; the strings are compared as
		/// they stand.
		/// </summary>
		const string ahri = "<:AhriSquare:362706596226269206>";
		const string amumu = "<:AmumuSquare:362706596561813534>";
		/// <summary>
		/// A full composition post: name in bold, description in backticks, then one line per role
		/// from top to support, with eight spaces where no champion was found.
		/// </summary>
		const string dive = "**Dive**\n`all in`\n" + ahri + "\n<:Lee_SinSquare:362710616793939979>\n        \n<:JinxSquare:362706598197592068>\n<:BraumSquare:362706596330995714>";
		BotFixture bot;

		public JobTests(BotFixture bot)
		{
			this.bot = bot;
		}

		/// <summary>
		/// Keeps only the post's text; Commands is the test that checks where a post went.
		/// </summary>
		string Say(string line) => bot.Say(line).text;

		// A team of owner and member, the member invited and joined.
		void Team(string owner, string member, string name)
		{
			Say($"{owner}: ! team create {name}");
			Say($"{owner}: ! team invite @{member}");
			Assert.Equal($"You are now a member of {name}", Say($"{member}: ! team accept {name}"));
		}

		[Fact]
		public void Start()
		{
			lock (bot.standInLog)
				Assert.Contains("LeagueBot is playing League of Legends", bot.standInLog);
			// BotLogged polls the bot's console for up to ten seconds, so the autosave lines only
			// need to appear within that time.
			Assert.True(bot.BotLogged("^Loaded 0 users succesfully$"));
			Assert.True(bot.BotLogged(@"^\d\d:\d\d:\d\d - Autosave started\.$"));
			Assert.True(bot.BotLogged(@"^\d\d:\d\d:\d\d - Autosave finnished\.$"));
		}

		[Fact]
		public void Dispatch()
		{
			Assert.Equal(noTeam, Say("dispatch: @LeagueBot team info"));
			Assert.Equal("Unknown command, try ! Commands to see all available commands", Say("dispatch: ! nonsense"));
			// Neither a bot account nor a prefix without its space gets an answer.
			bot.Type("robot (bot): ! nonsense");
			bot.Type("dispatch: !nonsense");
			// Had either typed line been answered, this Say would return that post instead and the
			// assert would fail.
			Assert.Equal(noTeam, Say("dispatch: ! team info"));
		}

		[Fact]
		public void Commands()
		{
			var post = bot.Say("commands: ! Commands");
			Assert.Equal("private to commands", post.where);
			Assert.Contains("! team create [name] | create a new team\n", post.text);
			Assert.Contains("! team comp create [name] [desc] [top] [jg] [mid] [bot] [sup] | Creates a composition for youre team\n", post.text);
		}

		[Fact]
		public void AdminSave()
		{
			// Only the name set as BotAuthor in the fixture's Config.xml may save.
			Assert.Equal("Saved succesfully", Say($"{BotFixture.author}: ! Admin Save"));
			Assert.Equal("You are not the author of this bot", Say("saver: ! Admin Save"));
		}

		[Fact]
		public void Create()
		{
			Assert.Equal("Created team Foxes succesfully, add new members with ! team invite [name]", Say("creator: ! team create Foxes"));
			Assert.Equal("You are already in a team, write ! team leave to leave it before creating a new one", Say("creator: ! team create Wolves"));
		}

		[Fact]
		public void Rename()
		{
			Team("renamer", "renamemember", "Owls");
			Assert.Equal("The new name of youre team is Hawks", Say("renamer: ! team rename Hawks"));
			Assert.Equal(notOwner, Say("renamemember: ! team rename Crows"));
			Assert.Equal(noTeam, Say("renameloner: ! team rename Crows"));
		}

		[Fact]
		public void Disband()
		{
			Team("disbander", "disbandmember", "Bats");
			Say("disbander: ! team disband");
			// The second disband gives the confirmation prompt; the first reply is read but not
			// checked.
			Assert.Equal("If you are sure about this do ! team confirm if you reget do ! team decline", Say("disbander: ! team disband"));
			// The confirmation mentions both members by user id, and afterwards neither of them is
			// in a team.
			Assert.Matches(@"^<@\d+> <@\d+> youre team just got disbanded\.\nIf you want to create a new team do ! team create$", Say("disbander: ! team confirm"));
			// A confirm is used up once acted on.
			Assert.Equal("You don't have any pending actions", Say("disbander: ! team confirm"));
			Assert.Equal(noTeam, Say("disbander: ! team info"));
			Assert.Equal(noTeam, Say("disbandmember: ! team info"));

			Say("disbander: ! team create Moths");
			Say("disbander: ! team disband");
			Say("disbander: ! team disband");
			// Declining clears the pending disband, so the team survives.
			Assert.Equal("Declined all pending actions", Say("disbander: ! team decline"));
			Assert.Equal("You don't have any pending actions", Say("disbander: ! team confirm"));
			Assert.Equal("The name of youre team is Moths", Say("disbander: ! team info"));
		}

		[Fact]
		public void SetOwner()
		{
			Team("setter", "newowner", "Eagles");
			// After the hand-over the old owner loses owner rights, and the new owner can't pass
			// ownership to someone outside the team.
			Assert.Equal("newowner is now the new owner of the team", Say("setter: ! team setowner @newowner"));
			Assert.Equal(notOwner, Say("setter: ! team rename Doves"));
			Assert.Equal("outsider is not in youre team", Say("newowner: ! team setowner @outsider"));
		}

		[Fact]
		public void Info()
		{
			Team("informer", "infomember", "Seals");
			Assert.Equal("The name of youre team is Seals", Say("infomember: ! team info"));
			Assert.Equal(noTeam, Say("infoloner: ! team info"));
		}

		[Fact]
		public void Invite()
		{
			Say("inviter: ! team create Lynx");
			Assert.Matches("^<@\\d+> you have been invited to Lynx by inviter\nDo ! team accept \"Lynx\" to accept this invite, or ! team reject \"Lynx\" to reject this invite$", Say("inviter: ! team invite @invitee"));
			Assert.Equal("invitee is already invited to youre team", Say("inviter: ! team invite @invitee"));
			Say("rivalowner: ! team create Pumas");
			Assert.Equal("rivalowner is already member of a team", Say("inviter: ! team invite @rivalowner"));
		}

		[Fact]
		public void Accept()
		{
			Say("acceptowner: ! team create Herons");
			Say("acceptowner: ! team invite @accepter");
			// The team name in accept matches regardless of case; the reply echoes what was typed
			// while info shows the stored name.
			Assert.Equal("You are now a member of herons", Say("accepter: ! team accept herons"));
			Assert.Equal("The name of youre team is Herons", Say("accepter: ! team info"));
			Assert.Equal(noInvite, Say("uninvited: ! team accept Herons"));
			Say("acceptowner: ! team invite @switcher");
			Say("switcher: ! team create Storks");
			// An open invite can't be accepted once the invitee has a team of their own.
			Assert.Equal("You are already in a team", Say("switcher: ! team accept Herons"));
		}

		[Fact]
		public void Reject()
		{
			Say("rejectowner: ! team create Geese");
			Say("rejectowner: ! team invite @rejecter");
			Assert.Equal("Rejected the invite to Geese", Say("rejecter: ! team reject Geese"));
			Assert.Equal(noInvite, Say("rejecter: ! team accept Geese"));
		}

		[Fact]
		public void CompCreate()
		{
			Say("compcreator: ! team create Otters");
			// Roles follow the order top, jungle, mid, bot, support; champion names match in any
			// case, and a word that names no champion leaves its role blank.
			Assert.Equal(dive, Say("compcreator: ! team comp create Dive \"all in\" ahri LEE_SIN nobody Jinx Braum"));
		}

		[Fact]
		public void CompList()
		{
			Say("complister: ! team create Ravens");
			Say("complister: ! team comp create Poke far Ahri");
			Say("complister: ! team comp create Rush near");
			var list = Say("complister: ! team comp list");
			// Compositions are listed with numbers from 1, in the order they were created.
			Assert.StartsWith("```css\n\"Here is a nifty little list of all Ravens's team comps\"```\n[1] - **Poke** | *far*\t\t" + ahri, list);
			Assert.Contains("\n[2] - **Rush** | *near*\t\t", list);
		}

		[Fact]
		public void CompEdit()
		{
			Say("compeditor: ! team create Crabs");
			Say("compeditor: ! team comp create Dive \"all in\" ahri");
			// Edits address a composition by its number and a role key; the reply shows the whole
			// edited composition, unset roles blank.
			Assert.Equal($"**Dive**\n`all in`\n{ahri}\n{amumu}\n        \n        \n        ", Say("compeditor: ! team comp edit 1 jg Amumu"));
			Assert.StartsWith("**Rush**\n", Say("compeditor: ! team comp edit 1 name Rush"));
			Assert.Equal("Couldn't find that value!", Say("compeditor: ! team comp edit 1 colour red"));
			Assert.Equal("Youre team dosen't have that many compositions", Say("compeditor: ! team comp edit 2 top Ahri"));
			// A number past the count and 0 get different refusals.
			Assert.Equal("Invalid composition to target", Say("compeditor: ! team comp edit 0 top Ahri"));
		}

		[Fact]
		public void CompInfo()
		{
			Say("compinformer: ! team create Toads");
			Assert.Equal("Youre team dosen't have any team compositions", Say("compinformer: ! team comp info 1"));
			// "-" also leaves a role blank, and info shows the same post that creating it gave.
			Say("compinformer: ! team comp create Dive \"all in\" Ahri Lee_Sin - Jinx Braum");
			Assert.Equal(dive, Say("compinformer: ! team comp info 1"));
		}

		[Fact]
		public void Persistence()
		{
			Team("keeper", "keepmate", "Bears");
			Say("keeper: ! team comp create Dive \"all in\" Ahri Lee_Sin - Jinx Braum");
			// The save writes League.db in the fixture's folder, the working folder the restarted
			// bot loads from.
			Assert.Equal("Saved succesfully", Say($"{BotFixture.author}: ! Admin Save"));
			bot.StopBot();
			bot.StartBot();
			Assert.Equal("The name of youre team is Bears", Say("keeper: ! team info"));
			Assert.Equal(dive, Say("keeper: ! team comp info 1"));
			Assert.Equal("keepmate is now the new owner of the team", Say("keeper: ! team setowner @keepmate"));
		}
	}
}
