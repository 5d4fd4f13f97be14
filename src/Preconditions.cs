/*
 * Defines three command preconditions that the command service runs before a command body. One
 * lets only the configured bot author through, one requires the caller to be in a team, and one
 * requires the caller to own that team. Each returns an already completed task. The team checks go
 * through User.FindOrCreate, so a first-time caller is added to the user list as a side effect.
 */
using Discord;
using Discord.Commands;
using Discord.WebSocket;
using System;
using System.Threading.Tasks;

namespace LeagueBotDiscord
{
	public class RequireBotAuthorAttribute : PreconditionAttribute
	{
		public override Task<PreconditionResult> CheckPermissionsAsync(ICommandContext context, CommandInfo command, IServiceProvider services)
		{
			// The caller's string form must equal the BotAuthor config value exactly, so any
			// difference in case or format fails.
			if (context.User.ToString() == Config.FindString("BotAuthor"))
				return Task.FromResult(PreconditionResult.FromSuccess());
			return Task.FromResult(PreconditionResult.FromError("You are not the author of this bot"));
		}
	}

	public class RequireTeamExistAttribute : PreconditionAttribute
	{
		public override Task<PreconditionResult> CheckPermissionsAsync(ICommandContext context, CommandInfo command, IServiceProvider services)
		{
			if (User.FindOrCreate(context.User).team == null)
				return Task.FromResult(PreconditionResult.FromError($"You are not member of a team do {Config.FindString("Prefix")} team create [name] to create one"));
			return Task.FromResult(PreconditionResult.FromSuccess());
		}
	}

	public class RequireTeamOwnerAttribute : PreconditionAttribute
	{
		public override Task<PreconditionResult> CheckPermissionsAsync(ICommandContext context, CommandInfo command, IServiceProvider services)
		{
			var user = User.FindOrCreate(context.User);
			if (user.team == null)
				return Task.FromResult(PreconditionResult.FromError($"You are not member of a team do {Config.FindString("Prefix")} team create [name] to create one"));

			// Ownership is compared by the database Guid, not the Discord id, which matches what
			// create and setowner store in owner.
			if (user.team.owner != user.id)
				return Task.FromResult(PreconditionResult.FromError("You are not the owner of this team, you need to be the owner of youre team to run this command"));

			return Task.FromResult(PreconditionResult.FromSuccess());
		}
	}
}
