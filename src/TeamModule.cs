/*
 * Implements the commands in the Team group. They all work on shared Team objects hung off
 * in-memory User records, which are written to the database only by the periodic save. An invite
 * is kept as a Team reference on the invited user and is later matched by case-insensitive name.
 * Disbanding takes two steps: the request stores a callback keyed by Discord user id in the static
 * confirmCall list, and a later confirm or decline from the same user runs or drops it. The list
 * is static because a new module instance serves each command.
 */
using Discord.Commands;
using System;
using System.Linq;
using System.Threading.Tasks;
using Discord;
using System.Collections.Generic;

namespace LeagueBotDiscord
{
	[Group("Team")]
	public class TeamModule : ModuleBase
	{
		/// <summary>
		/// Callback run on confirm; the text it returns is sent as the reply.
		/// </summary>
		public delegate string ConfirmEvent();
		/// <summary>
		/// Shared by all module instances and held only in memory, so pending actions are lost on
		/// restart.
		/// </summary>
		public static List<Tuple<ConfirmEvent, ulong>> confirmCall = new List<Tuple<ConfirmEvent, ulong>>();

		[Command("Create"), Summary("team create [name] | create a new team")]
		public async Task Create(string name)
		{
			var user = User.FindOrCreate(Context.User);
			if (user.team == null)
			{
				// The owner and first player of the new team are the creator's Guid, not the
				// Discord id.
				user.team = new Team() { name = name, owner = user.id };
				user.team.players.Add(user.id);
				await ReplyAsync($"Created team {name} succesfully, add new members with {Config.FindString("Prefix")} team invite [name]");
				return;
			}
			await ReplyAsync($"You are already in a team, write {Config.FindString("Prefix")} team leave to leave it before creating a new one");
		}

		[Command("Rename"), Summary("team rename [new name] | renames a team if you are the owner"), RequireTeamOwner]
		public async Task Rename(string newName)
		{
			var user = User.FindOrCreate(Context.User);
			if (user.team != null)
			{
				// The Team object is shared, so every member and every pending invite sees the new
				// name, and invitees must then accept or reject by the new name.
				user.team.name = newName;
				await ReplyAsync($"The new name of youre team is {user.team.name}");
				return;
			}
			await ReplyAsync($"You are not member of a team do {Config.FindString("Prefix")} team create [name] | to create one");
		}

		[Command("Disband"), Alias("Destroy", "Delete", "Del"), Summary("team disband | Disbands a team if you are the owner"), RequireTeamOwner]
		public async Task Disband()
		{
			// AddConfirm replaces an earlier pending action of the same user, so a repeated
			// disband request leaves one entry.
			AddConfirm(new Tuple<ConfirmEvent, ulong>(DisbandConfirmed, Context.User.Id));
			await ReplyAsync($"If you are sure about this do {Config.FindString("Prefix")} team confirm if you reget do {Config.FindString("Prefix")} team decline");
		}

		[Command("SetOwner"), Alias("makeowner"), Summary("team setowner [Person] | sets the owner of youre team"), RequireTeamOwner]
		public async Task setOwner(IUser person)
		{
			var user = User.FindOrCreate(person);
			// This is a reference comparison: members share one Team object, as Load and Accept
			// arrange, so it tests membership in the caller's team.
			if (user.team != User.FindOrCreate(Context.User).team)
			{
				await ReplyAsync($"{person.Username} is not in youre team");
				return;
			}
			// After this the previous owner fails RequireTeamOwner and loses the owner-only
			// commands.
			user.team.owner = user.id;
			await ReplyAsync($"{person.Username} is now the new owner of the team");
		}

		[Command("Info"), Summary("team info | prints info about youre team"), RequireTeamExist]
		public async Task Info()
		{
			var user = User.FindOrCreate(Context.User);
			await ReplyAsync($"The name of youre team is {user.team.name}");
		}

		[Command("Invite"), Summary("team invite [Person] | invite a person to the team"), RequireTeamExist]
		public async Task Invite(IUser person)
		{
			var user = User.FindOrCreate(Context.User);
			var invitedUser = User.FindOrCreate(person);
			if (invitedUser.team != null)
			{
				await ReplyAsync($"{person.Username} is already member of a team");
				return;
			}
			// Invites are compared by reference to the caller's Team, so the same team is never
			// added twice.
			if (invitedUser.invite.Any(team => team == user.team))
			{
				await ReplyAsync($"{person.Username} is already invited to youre team");
				return;
			}
			invitedUser.invite.Add(user.team);
			// The mention pings the invited user, and the team name is quoted so a name with
			// several words parses as one argument.
			await ReplyAsync($"<@{invitedUser.userId}> you have been invited to {user.team.name} by {Context.User.Username}\nDo {Config.FindString("Prefix")} team accept \"{user.team.name}\" to accept this invite, or {Config.FindString("Prefix")} team reject \"{user.team.name}\" to reject this invite");
		}

		[Command("Accept"), Summary("team accept [name of team] | accept a invite to a team and join it")]
		public async Task Accept(string name)
		{
			var user = User.FindOrCreate(Context.User);
			// A player is in one team at a time, as in create.
			if (user.team != null)
			{
				await ReplyAsync("You are already in a team");
				return;
			}
			for (int i = 0; i < user.invite.Count; i++)
			{
				// Case-insensitive match; if two invites share a name, the first in the list wins.
				if (user.invite[i].name.ToLower() == name.ToLower())
				{
					user.team = user.invite[i];
					user.team.players.Add(user.id);
					// Joining drops every other pending invite.
					user.invite = new List<Team>();
					await ReplyAsync($"You are now a member of {name}");
					return;
				}
			}
			await ReplyAsync("Team dosen't exist, haven't invited you or you mistyped the name");
		}

		[Command("Reject"), Summary("team reject [name of team] | reject a invite to a team")]
		public async Task Reject(string name)
		{
			var user = User.FindOrCreate(Context.User);
			for (int i = 0; i < user.invite.Count; i++)
			{
				if (user.invite[i].name.ToLower() == name.ToLower())
				{
					// The loop returns right after removing the entry, so the shift in indexes
					// does not matter.
					user.invite.RemoveAt(i);
					await ReplyAsync($"Rejected the invite to {name}");
					return;
				}
			}
			await ReplyAsync("Team dosen't exist, haven't invited you or you mistyped the name");
		}

		[Command("Decline"), Summary("decline | decline a pending action")]
		public async Task Decline()
		{
			// AddConfirm keeps at most one pending action per user, so removing the first removes all.
			for(int i = 0; i < confirmCall.Count; i++)
			{
				if (confirmCall[i].Item2 == Context.User.Id)
				{
					confirmCall.RemoveAt(i);
					await ReplyAsync("Declined all pending actions");
					return;
				}
			}
			await ReplyAsync("You don't have any pending actions");

		}

		[Command("Confirm"), Summary("confirm | confirm a pending action")]
		public async Task Confirm()
		{
			// Takes the pending action of this user out of the list and runs it, so it runs once.
			for (int i = 0; i < confirmCall.Count; i++)
			{
				if (confirmCall[i].Item2 == Context.User.Id)
				{
					// The callback is read before RemoveAt, which shifts the list.
					var confirm = confirmCall[i].Item1;
					confirmCall.RemoveAt(i);
					// The delegate is bound to the module instance that ran disband, so
					// DisbandConfirmed reads that command's context.
					await ReplyAsync(confirm.Invoke());
					return;
				}
			}
			await ReplyAsync("You don't have any pending actions");
		}

		/// <summary>
		/// Removes at most one earlier entry for the same user id and then appends; since every
		/// entry is added here, one pass is enough.
		/// </summary>
		public void AddConfirm(Tuple<ConfirmEvent, ulong> item)
		{
			for(int i = 0; i < confirmCall.Count; i++)
			{
				if(confirmCall[i].Item2 == item.Item2)
				{
					confirmCall.RemoveAt(i);
					break;
				}
			}
			confirmCall.Add(item);
		}

		/// <summary>
		/// The caller's team is read again at confirm time, so if the caller is no longer in a team
		/// the reply says so instead of disbanding.
		/// </summary>
		public string DisbandConfirmed()
		{
			var user = User.FindOrCreate(Context.User);
			if (user.team != null)
			{
				// Team.Disband clears the team of each member and mentions them; Confirm sends the
				// combined text.
				return ($"{user.team.Disband()}\nIf you want to create a new team do {Config.FindString("Prefix")} team create");
			}
			return $"You are not member of a team do {Config.FindString("Prefix")} team create [name] | to create one";
		}

	}
}
