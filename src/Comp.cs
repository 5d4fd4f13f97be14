/*
 * Models a team composition as five champion indices plus a name and description, and provides the
 * "team comp" chat commands to create, list, edit and show compositions for the caller's team.
 * Each command first resolves the caller through User.FindOrCreate and stops with a hint if the
 * user has no team. Compositions live in that team's comps list, and users address them by 1-based
 * numbers that the commands convert to 0-based indices. Role fields hold positions in
 * Champ.champs, with -1 for an empty slot, and all output is produced by filling placeholder
 * templates through InsertInfoInto.
 */
using Discord.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LeagueBotDiscord
{
    /// <summary>
    /// Role properties hold an index into Champ.champs, or -1 for no champion. Create and Edit fill
    /// them from Champ.Find, so an unrecognised name also ends up as -1.
    /// </summary>
    public class Comp
    {
        public int top { get; set; }
        public int Jungle { get; set; }
        public int mid { get; set; }
        public int bot { get; set; }
        public int Support { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
        /// <summary>
        /// Swaps each placeholder token for its value. An empty role becomes spaces instead of an
        /// emoji: 6 for top, 7 for jg and 8 for the others. Example: with top = 1 and mid = -1,
        /// "[top]|[mid]" becomes Ahri's callId, then "|", then eight spaces.
        /// </summary>
        public string InsertInfoInto(string str)
        {
            // Champion tokens are replaced before [name] and [desc], so a name that literally
            // contains "[top]" is inserted after that pass and stays as typed.
            return str
                .Replace("[top]", top != -1 ? Champ.champs[top].callId : "      ")
                .Replace("[jg]", Jungle != -1 ? Champ.champs[Jungle].callId : "       ")
                .Replace("[mid]", mid != -1 ? Champ.champs[mid].callId : "        ")
                .Replace("[bot]", bot != -1 ? Champ.champs[bot].callId : "        ")
                .Replace("[sup]", Support != -1 ? Champ.champs[Support].callId : "        ")
                .Replace("[name]", name)
                .Replace("[desc]", desc);
        }
        /// <summary>
        /// Multi-line layout used by the Create, Edit and Info replies: a bold name, the
        /// description in inline code, then one role per line.
        /// </summary>
        public string Info()
        {
            return InsertInfoInto("**[name]**\n`[desc]`\n[top]\n[jg]\n[mid]\n[bot]\n[sup]");
        }
    }
    /// <summary>
    /// The group prefix makes the commands "team comp create", "team comp list", and so on.
    /// </summary>
    [Group("team comp")]
    public class CompModule : ModuleBase
    {
        /// <summary>
        /// Arguments are positional, so a role can only be skipped if every role after it is also
        /// omitted. Example: "team comp create Poke Siege jayce" sets top to Jayce's index and
        /// leaves the other four roles at -1.
        /// </summary>
        [Command("create"), Summary("team comp create [name] [desc] [top] [jg] [mid] [bot] [sup] | Creates a composition for youre team")]
        public async Task Create(string name, string desc, string top = "",string jg = "", string mid = "", string bot = "", string sup = "")
        {
            var user = User.FindOrCreate(Context.User);
            if(user.team == null)
            {
                await ReplyAsync($"You are not member of a team do {Config.FindString("Prefix")} team create [name] to create one");
                return;
            }
            // The new comp is appended to the end, so its user-facing number is the list's count
            // after the Add, and Last() reads it back for the reply.
            user.team.comps.Add(new Comp() { top = Champ.Find(top.ToLower()), Jungle = Champ.Find(jg.ToLower()), mid = Champ.Find(mid.ToLower()), bot = Champ.Find(bot.ToLower()), Support = Champ.Find(sup.ToLower()), name = name, desc = desc });
            await ReplyAsync(user.team.comps.Last().Info());
        }
        [Command("list"), Summary("team comp list | Lists all youre team comps")]
        public async Task List()
        {
            var user = User.FindOrCreate(Context.User);
            if (user.team == null)
            {
                await ReplyAsync($"You are not member of a team do {Config.FindString("Prefix")} team create [name] to create one");
                return;
            }
            var str = $"```css\n\"Here is a nifty little list of all {user.team.name}'s team comps\"```";
            for (int i = 0; i < user.team.comps.Count; i++)
            {
                // Shows i + 1 so the printed numbers match the 1-based argument that Edit and Info
                // subtract 1 from.
                str +=$"\n[{i + 1}] - {user.team.comps[i].InsertInfoInto("**[name]** | *[desc]*\t\t[top][jg][mid][bot][sup]")}";
            }
            await ReplyAsync(str);
        }
        [Command("edit"),Summary("team comp edit [comp] [what to edit] [new value]")]
        public async Task Edit(int comp, string var, string val)
        {
            // Converts the 1-based user number to a list index before any checks: 1 targets
            // comps[0], while 0 becomes -1 and is rejected below.
            comp -= 1;
            var user = User.FindOrCreate(Context.User);
            if (user.team == null)
            {
                await ReplyAsync($"You are not member of a team do {Config.FindString("Prefix")} team create [name] to create one");
                return;
            }
            // Checks run in order (empty list, too large, negative), so on a team with no comps
            // every number, including 0, gets the "no compositions" reply.
            if(user.team.comps.Count == 0)
            {
                await ReplyAsync($"Youre team dosen't have any team compositions");
                return;
            }
            if (comp >= user.team.comps.Count)
            {
                await ReplyAsync($"Youre team dosen't have that many compositions");
                return;
            }
            if(comp < 0)
            {
                await ReplyAsync($"Invalid composition to target");
                return;
            }
            // Several aliases map to each field. Champion values go straight to Find, which
            // ignores case; an unknown champion sets the slot to -1, clearing it, instead of being
            // rejected.
            switch (var.ToLower())
            {
                case "top":
                    user.team.comps[comp].top = Champ.Find(val);
                    break;
                case "jungle":
                case "jg":
                case "jgl":
                case "jngl":
                    user.team.comps[comp].Jungle = Champ.Find(val);
                    break;
                case "mid":
                case "middle":
                    user.team.comps[comp].mid = Champ.Find(val);
                    break;
                case "bot":
                case "bottom":
                case "adc":
                    user.team.comps[comp].bot = Champ.Find(val);
                    break;
                case "sup":
                case "support":
                    user.team.comps[comp].Support = Champ.Find(val);
                    break;
                case "name":
                    user.team.comps[comp].name = val;
                    break;
                case "description":
                case "desc":
                    user.team.comps[comp].desc = val;
                    break;
                // An unknown field name returns before the final Info reply and leaves the comp
                // unchanged.
                default:
                    await ReplyAsync("Couldn't find that value!");
                    return;
            }
            await ReplyAsync(user.team.comps[comp].Info());
        }
        [Command("Info"), Summary("team comp info [comp] | prints info about specified comp")]
        public async Task Info(int comp)
        {
            // Uses the same 1-based conversion and the same ordered checks as Edit.
            comp -= 1;
            var user = User.FindOrCreate(Context.User);
            if (user.team == null)
            {
                await ReplyAsync($"You are not member of a team do {Config.FindString("Prefix")} team create [name] to create one");
                return;
            }
            if (user.team.comps.Count == 0)
            {
                await ReplyAsync($"Youre team dosen't have any team compositions");
                return;
            }
            if (comp >= user.team.comps.Count)
            {
                await ReplyAsync($"Youre team dosen't have that many compositions");
                return;
            }
            if (comp < 0)
            {
                await ReplyAsync($"Invalid composition to target");
                return;
            }
            await ReplyAsync(user.team.comps[comp].Info());
        }
    }
}
