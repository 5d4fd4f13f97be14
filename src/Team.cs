using Discord.Commands;
using Discord.WebSocket;
using System;
using System.Collections.Generic;

namespace LeagueBotDiscord
{
	public class Team
	{
		public string name { get; set; }
		public List<Guid> players { get; set; }
		public Guid owner { get; set; }
		public List<Comp> comps { get; set; }
		
		public Team()
		{
			name = "";
			players = new List<Guid>();
			comps = new List<Comp>();
		}

		/// <summary>
		/// Clears the team from every listed player and returns a message mentioning each of them.
		/// </summary>
		public string Disband()
		{
			string message = "";
			foreach (var playerId in players)
			{
				// Players are taken from the in-memory users list, which is what the bot reads and saves.
				var listuser = User.users.Find(cached => cached.id == playerId);
				listuser.team = null;
				message += $"<@{listuser.userId}> ";
			}
			// The owner and name are left as they are; only the player list is emptied.
			players = new List<Guid>();
			message += "youre team just got disbanded.";
			return message;
		}
	}
}
