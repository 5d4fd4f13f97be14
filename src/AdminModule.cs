/*
 * Defines an "Admin Save" chat command, limited by RequireBotAuthor, that calls Utility.Save and
 * then replies with a confirmation.
 */
using System;
using System.Threading.Tasks;
using Discord.Commands;
namespace LeagueBotDiscord
{
    [Group("Admin")]
    public class AdminModule : ModuleBase
    {
        [Command("Save")]
        [Summary("Save | Save all data")]
        [RequireBotAuthor]
        public async Task Save()
        {
            Utility.Save("Zallanor");
            await ReplyAsync("Saved succesfully");
        }
    }
}
