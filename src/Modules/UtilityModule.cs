/*
 * Builds one line per registered command, the configured prefix and then the command's summary,
 * and sends the whole list to the caller as a direct message.
 */
using Discord;
using Discord.Commands;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace LeagueBotDiscord.Modules
{
	public class UtilityModule : ModuleBase
	{
		[Command("Commands"), Alias("Cmd", "Help"), Summary("!command | lists all commands in a priv msg")]
		public async Task Commands()
		{
			var commands = Program.commands.Commands.ToArray();
			string message = "";
			for (int i = 0; i < commands.Count(); i++)
			{
				message += $"{Config.FindString("Prefix")} {commands[i].Summary}\n";
			}
			await Context.User.SendMessageAsync(message);
		}

	}
}
