/*
 * Gates a Discord command so it runs only for a caller who belongs to a team and whose rank is at
 * least the one given to the attribute; otherwise it returns an error message.
 */
using System;
using System.Threading.Tasks;
using Discord.Commands;

namespace LeagueBotDiscord
{
    public class RequireRankAttribute : PreconditionAttribute
    {
		User.Rank rank;
		public RequireRankAttribute(User.Rank rank)
		{
			this.rank = rank;
		}
		public override Task<PreconditionResult> CheckPermissions(ICommandContext context, CommandInfo command, IServiceProvider services)
		{
			User user = User.FindOrCreate(context.User);
			// The team check comes first, so the rank is compared only for team members.
			if (user.team == null)
			{
				return Task.FromResult(PreconditionResult.FromError($"You are not member of a team do {Config.FindString("Prefix")} team create [name] to create one"));
			}
			else if (user.rank < rank)
			{
				return Task.FromResult(PreconditionResult.FromError($"You are not {rank.ToString()} of this team, you need to be {rank.ToString()} of youre team to run this command"));
			}
			// Ranks compare by their underlying enum values, so any higher rank also passes.
			return Task.FromResult(PreconditionResult.FromSuccess());
		}
	}
}
