/*
 * Holds a fixed, alphabetical table of champions, each pairing a name with a Discord custom emoji
 * tag, and finds a champion's position in that table by name. The position Find returns is what
 * the rest of the bot stores in place of a champion: Comp keeps these integers and later indexes
 * champs with them to fetch the emoji text. Inserting, removing or reordering entries therefore
 * changes which champion every stored index after the change points to. Find returns -1 when
 * nothing matches, and callers treat -1 as an empty role slot.
 */
using System;
using System.Collections.Generic;
namespace LeagueBotDiscord
{
    /// <summary>
    /// One champion entry. Instances are only built inside the static table below; the rest of the
    /// code refers to a champion by its index in that table rather than by a Champ reference.
    /// </summary>
    public class Champ
    {
        /// <summary>
        /// Matched case-insensitively by Find. Spaces and apostrophes in multiword names are
        /// written as underscores, so user input must use that spelling too: "lee_sin" finds
        /// Lee_Sin, while "lee sin" or "leesin" return -1.
        /// </summary>
        public string name = "";
        /// <summary>
        /// Copied verbatim into chat replies by Comp.InsertInfoInto. In the "&lt;:Name:id&gt;"
        /// form, the Discord client renders the text as the custom emoji with that id instead of
        /// showing the raw string.
        /// </summary>
        public string callId = "";
        /// <summary>
        /// Shared static list, built once when the type is first used. An entry's position is its
        /// identifier everywhere else, so new champions must be added with the stored indices in
        /// mind. The list is mutable, and any code that changes it at runtime also changes what
        /// existing indices resolve to.
        /// </summary>
        public static List<Champ> champs = new List<Champ>()
        {
            new Champ(){name = "Aatrox", callId = "<:AatroxSquare:362706598025625620>" },
            new Champ(){name = "Ahri", callId = "<:AhriSquare:362706596226269206>" },
            new Champ(){name = "Akali", callId = "<:AkaliSquare:362706595995713537>" },
            new Champ(){name = "Alistar", callId = "<:AlistarSquare:362706596704288777>" },
            new Champ(){name = "Amumu", callId = "<:AmumuSquare:362706596561813534>" },
            new Champ(){name = "Anivia", callId = "<:AniviaSquare:362706596482121738>" },
            new Champ(){name = "Annie", callId = "<:AnnieSquare:362706597039964160>" },
            new Champ(){name = "Ashe", callId = "<:AsheSquare:362706597128175616>" },
            new Champ(){name = "Aurelion_Sol", callId = "<:Aurelion_SolSquare:362706598377947136>" },
            new Champ(){name = "Azir", callId = "<:AzirSquare:362706596410949644>" },
            new Champ(){name = "Bard", callId = "<:BardSquare:362706597211930625>" },
            new Champ(){name = "Blitzcrank", callId = "<:BlitzcrankSquare:362706597702533130>" },
            new Champ(){name = "Brand", callId = "<:BrandSquare:362706598096928781>" },
            new Champ(){name = "Braum", callId = "<:BraumSquare:362706596330995714>" },
            new Champ(){name = "Caitlyn", callId = "<:CaitlynSquare:362706597602000896>" },
            new Champ(){name = "Camille", callId = "<:CamilleSquare:362706598948503552>" },
            new Champ(){name = "Cassiopeia", callId = "<:CassiopeiaSquare:362706596784111616>" },
            new Champ(){name = "Cho_Gath", callId = "<:Cho_GathSquare:362706598294061056>" },
            new Champ(){name = "Corki", callId = "<:CorkiSquare:362706596742037504>" },
            new Champ(){name = "Darius", callId = "<:DariusSquare:362706598705233921>" },
            new Champ(){name = "Diana", callId = "<:DianaSquare:362706596570071052>" },
            new Champ(){name = "Dr_Mundo", callId = "<:Dr_MundoSquare:362706598227083276>" },
            new Champ(){name = "Draven", callId = "<:DravenSquare:362706596599431181>" },
            new Champ(){name = "Ekko", callId = "<:EkkoSquare:362706596679254017>" },
            new Champ(){name = "Elise", callId = "<:EliseSquare:362706596599693315>" },
            new Champ(){name = "Evelynn", callId = "<:EvelynnSquare:362708360337948672>" },
            new Champ(){name = "Ezreal", callId = "<:EzrealSquare:362706598428409867>" },
            new Champ(){name = "Fiddlesticks", callId = "<:FiddlesticksSquare:362706598596050945>" },
            new Champ(){name = "Fiora", callId = "<:FioraSquare:362706598788857856>" },
            new Champ(){name = "Fizz", callId = "<:FizzSquare:362706597002215424>" },
            new Champ(){name = "Galio", callId = "<:GalioSquare:362706598755565568>" },
            new Champ(){name = "Gangplank", callId = "<:GangplankSquare:362706598701039618>" },
            new Champ(){name = "Garen", callId = "<:GarenSquare:362706598025625622>" },
            new Champ(){name = "Gnar", callId = "<:GnarSquare:362706596746493963>" },
            new Champ(){name = "Gragas", callId = "<:GragasSquare:362706596922392587>" },
            new Champ(){name = "Graves", callId = "<:GravesSquare:362706596599431182>" },
            new Champ(){name = "Hecarim", callId = "<:HecarimSquare:362706599934033920>" },
            new Champ(){name = "Heimerdinger", callId = "<:HeimerdingerSquare:362706598315032576>" },
            new Champ(){name = "Illaoi", callId = "<:IllaoiSquare:362706598780600320>" },
            new Champ(){name = "Irelia", callId = "<:IreliaSquare:362706598675873813>" },
            new Champ(){name = "Ivern", callId = "<:IvernSquare:362706598373752833>" },
            new Champ(){name = "Janna", callId = "<:JannaSquare:362706596830248962>" },
            new Champ(){name = "Jarvan_IV", callId = "<:Jarvan_IVSquare:362706597291491329>" },
            new Champ(){name = "Jax", callId = "<:JaxSquare:362706597522440192>" },
            new Champ(){name = "Jayce", callId = "<:JayceSquare:362706597635424257>" },
            new Champ(){name = "Jhin", callId = "<:JhinSquare:362706598944309248>" },
            new Champ(){name = "Jinx", callId = "<:JinxSquare:362706598197592068>" },
            new Champ(){name = "Kalista", callId = "<:KalistaSquare:362706598335873025>" },
            new Champ(){name = "Karma", callId = "<:KarmaSquare:362706598134546433>" },
            new Champ(){name = "Karthus", callId = "<:KarthusSquare:362706598788988950>" },
            new Champ(){name = "Kassadin", callId = "<:KassadinSquare:362709154206318592>" },
            new Champ(){name = "Katarina", callId = "<:KatarinaSquare:362709155137454082>" },
            new Champ(){name = "Kayle", callId = "<:KayleSquare:362709154067906560>" },
            new Champ(){name = "Kayn", callId = "<:KaynSquare:362709153615052812>" },
            new Champ(){name = "Kennen", callId = "<:KennenSquare:362709155997548544>" },
            new Champ(){name = "Kha_Zix", callId = "<:Kha_ZixSquare:362709154365964288>" },
            new Champ(){name = "Kindred", callId = "<:KindredSquare:362709153908654081>" },
            new Champ(){name = "Kled", callId = "<:KledSquare:362709154139340802>" },
            new Champ(){name = "Kog_Maw", callId = "<:Kog_MawSquare:362709154743189504>" },
            new Champ(){name = "LeBlanc", callId = "<:LeBlancSquare:362709154382741524>" },
            new Champ(){name = "Lee_Sin", callId = "<:Lee_SinSquare:362710616793939979>" },
            new Champ(){name = "Leona", callId = "<:LeonaSquare:362711061465661453>" },
            new Champ(){name = "Lissandra", callId = "<:LissandraSquare:362709154382479380>" },
            new Champ(){name = "Lucian", callId = "<:LucianSquare:362709154051391490>" },
            new Champ(){name = "Lulu", callId = "<:LuluSquare:362709154567028747>" },
            new Champ(){name = "Lux", callId = "<:LuxSquare:362709155972120576>" },
            new Champ(){name = "Malphite", callId = "<:MalphiteSquare:362709154571354112>" },
            new Champ(){name = "Malzahar", callId = "<:MalzaharSquare:362709156559323136>" },
            new Champ(){name = "Maokai", callId = "<:MaokaiSquare:362709154504376341>" },
            new Champ(){name = "Master_Yi", callId = "<:Master_YiSquare:362709154655371274>" },
            new Champ(){name = "Miss_Fortune", callId = "<:Miss_FortuneSquare:362709154718285834>" },
            new Champ(){name = "Mordekaiser", callId = ":MordekaiserSquare:" },
            new Champ(){name = "Morgana", callId = "<:MorganaSquare:362709156547002368>" },
            new Champ(){name = "Nami", callId = "<:NamiSquare:362709154806366229>" },
            new Champ(){name = "Nasus", callId = "<:NasusSquare:362709156345413642>" },
            new Champ(){name = "Nautilus", callId = "<:NautilusSquare:362709156366516224>" },
            new Champ(){name = "Nidalee", callId = "<:NidaleeSquare:362709155074539520>" },
            new Champ(){name = "Nocturne", callId = "<:NocturneSquare:362709154751709186>" },
            new Champ(){name = "Nunu", callId = "<:NunuSquare:362709155150299136>" },
            new Champ(){name = "Olaf", callId = "<:OlafSquare:362709156064657411>" },
            new Champ(){name = "Orianna", callId = "<:OriannaSquare:362709155246637056>" },
            new Champ(){name = "Ornn", callId = "<:OrnnSquare:362709155322265600>" },
            new Champ(){name = "Pantheon", callId = "<:PantheonSquare:362709154928001025>" },
            new Champ(){name = "Poppy", callId = "<:PoppySquare:362709156760780800>" },
            new Champ(){name = "Quinn", callId = "<:QuinnSquare:362709155104161793>" },
            new Champ(){name = "Rakan", callId = "<:RakanSquare:362709158195232768>" },
            new Champ(){name = "Rammus", callId = "<:RammusSquare:362709156626694144>" },
            new Champ(){name = "Rek_Sai", callId = "<:Rek_SaiSquare:362709156270047233>" },
            new Champ(){name = "Renekton", callId = "<:RenektonSquare:362709156253270016>" },
            new Champ(){name = "Rengar", callId = "<:RengarSquare:362709157171953675>" },
            new Champ(){name = "Riven", callId = "<:RivenSquare:362709155372466177>" },
            new Champ(){name = "Rumble", callId = "<:RumbleSquare:362709155481649152>" },
            new Champ(){name = "Ryze", callId = "<:RyzeSquare:362709157075484672>" },
            new Champ(){name = "Sejuani", callId = "<:SejuaniSquare:362709156257333249>" },
            new Champ(){name = "Shaco", callId = "<:ShacoSquare:362709155280322561>" },
            new Champ(){name = "Shen", callId = "<:ShenSquare:362709156488151041>" },
            new Champ(){name = "Shyvana", callId = "<:ShyvanaSquare:362709155909337088>" },
            new Champ(){name = "Singed", callId = "<:SingedSquare:362709156018257920>" },
            new Champ(){name = "Sion", callId = "<:SionSquare:362709156035297280>" },
            new Champ(){name = "Sivir", callId = "<:SivirSquare:362711676107358214>" },
            new Champ(){name = "Skarner", callId = "<:SkarnerSquare:362711676555886592>" },
            new Champ(){name = "Sona", callId = "<:SonaSquare:362711676560211988>" },
            new Champ(){name = "Soraka", callId = "<:SorakaSquare:362711677160128512>" },
            new Champ(){name = "Swain", callId = "<:SwainSquare:362711678124687360>" },
            new Champ(){name = "Syndra", callId = "<:SyndraSquare:362711676145106947>" },
            new Champ(){name = "Tahm_Kench", callId = "<:Tahm_KenchSquare:362711678187470849>" },
            new Champ(){name = "Taliyah", callId = "<:TaliyahSquare:362711678829461506>" },
            new Champ(){name = "Talon", callId = "<:TalonSquare:362711676493103104>" },
            new Champ(){name = "Taric", callId = "<:TaricSquare:362711678405705728>" },
            new Champ(){name = "Teemo", callId = "<:TeemoSquare:362711677285695490>" },
            new Champ(){name = "Thresh", callId = ":ThreshSquare:" },
            new Champ(){name = "Tristana", callId = "<:TristanaSquare:362711677927555073>" },
            new Champ(){name = "Trundle", callId = "<:TrundleSquare:362711676769927188>" },
            new Champ(){name = "Tryndamere", callId = "<:TryndamereSquare:362711677705125901>" },
            new Champ(){name = "Twisted_Fate", callId = "<:Twisted_FateSquare:362711677050814464>" },
            new Champ(){name = "Twitch", callId = "<:TwitchSquare:362711677545742339>" },
            new Champ(){name = "Udyr", callId = "<:UdyrSquare:362711677827022869>" },
            new Champ(){name = "Urgot", callId = "<:UrgotSquare:362711676660875266>" },
            new Champ(){name = "Varus", callId = "<:VarusSquare:362711676870590484>" },
            new Champ(){name = "Vayne", callId = "<:VayneSquare:362711677923491840>" },
            new Champ(){name = "Veigar", callId = "<:VeigarSquare:362711677080436737>" },
            new Champ(){name = "Vel_Koz", callId = "<:Vel_KozSquare:362711678036606976>" },
            new Champ(){name = "Vi", callId = "<:ViSquare:362711677692542997>" },
            new Champ(){name = "Viktor", callId = "<:ViktorSquare:362711677361324035>" },
            new Champ(){name = "Vladimir", callId = "<:VladimirSquare:362711676665200641>" },
            new Champ(){name = "Volibear", callId = "<:VolibearSquare:362711677688479755>" },
            new Champ(){name = "Warwick", callId = "<:WarwickSquare:362711678376345611>" },
            new Champ(){name = "Wukong", callId = "<:WukongSquare:362711677696737281>" },
            new Champ(){name = "Xayah", callId = "<:XayahSquare:362711679575916545>" },
            new Champ(){name = "Xerath", callId = "<:XerathSquare:362711677013327883>" },
            new Champ(){name = "Xin_Zhao", callId = "<:Xin_ZhaoSquare:362711680628686848>" },
            new Champ(){name = "Yasuo", callId = "<:YasuoSquare:362711677093019648>" },
            new Champ(){name = "Yorick", callId = "<:YorickSquare:362711680045809665>" },
            new Champ(){name = "Zac", callId = "<:ZacSquare:362711677176643584>" },
            new Champ(){name = "Zed", callId = "<:ZedSquare:362711678003183616>" },
            new Champ(){name = "Ziggs", callId = "<:ZiggsSquare:362711677667639298>" },
            new Champ(){name = "Zilean", callId = "<:ZileanSquare:362711677856120833>" },
            new Champ(){name = "Zyra", callId = "<:ZyraSquare:362711677646405652>" }
        };
        /// <summary>
        /// Case-insensitive linear search over champs that returns the index of the first matching
        /// name, or -1. Example: Find("AHRI") compares "ahri" against each lowercased name, skips
        /// "aatrox" at 0 and returns 1; Find("ahri ") with a trailing space matches no entry and
        /// returns -1.
        /// </summary>
        public static int Find(string name)
        {
            // An empty string returns -1 at once. This is how role arguments that
            // CompModule.Create lets users omit (they default to "") become empty slots.
            if (name == "") { return -1; }
            // Scans in list order, so if two entries ever shared a name, the earlier index would
            // always be returned.
            for (int i = 0; i < champs.Count; i++)
            {
                // Both sides are lowered with the current culture on every comparison, so the
                // casing of the input never matters. Trimming is not done, so surrounding
                // whitespace still prevents a match.
                if(champs[i].name.ToLower() == name.ToLower())
                {
                    return i;
                }
            }
            // -1 is the sentinel for "no champion". Comp.InsertInfoInto renders it as blank
            // padding instead of indexing champs with it.
            return -1;
        }
    }
}
