using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace LeagueBotDiscord.Tests
{
	/// <summary>
	/// Starts the stand-in and the bot, each as a process from this build's output, the bot in a
	/// fresh folder with its own Config.xml and database; types chat lines and reads the bot's posts.
	/// </summary>
	public class BotFixture : IDisposable
	{
		public const string author = "author";
		public string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		public List<string> standInLog = new List<string>();
		public List<string> botLog = new List<string>();
		private BlockingCollection<string> standInLines = new BlockingCollection<string>();
		private Process standIn;
		private Process bot;

		public BotFixture()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Config.xml"), $@"<Config><ConfigString>
<BotToken value=""test"" /><Game value=""League of Legends"" /><Prefix value=""!"" /><BotAuthor value=""{author}"" />
<LeagueDB value=""League.db"" /><UserCol value=""users"" /><ApiUrl value=""http://127.0.0.1:{port}/api/v10/"" />
</ConfigString></Config>");
			var standInFolder = AppContext.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine("stubs", "DiscordStandIn", "bin"));
			standIn = Start(Path.Combine(standInFolder, "DiscordStandIn.dll"), port.ToString(), line => { lock (standInLog) standInLog.Add(line); standInLines.Add(line); });
			StartBot();
		}

		private Process Start(string dll, string arguments, Action<string> output)
		{
			var info = new ProcessStartInfo("dotnet", $"\"{dll}\" {arguments}")
			{ WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
			var process = Process.Start(info);
			process.OutputDataReceived += (sender, e) => { if (e.Data != null) output(e.Data); };
			process.BeginOutputReadLine();
			return process;
		}

		public void StartBot()
		{
			bot = Start(Path.Combine(AppContext.BaseDirectory, "LeagueBotDiscord.dll"), "", line => { lock (botLog) botLog.Add(line); });
			WaitFor("LeagueBot is online in #general");
		}

		public void StopBot()
		{
			bot.Kill(true);
			bot.WaitForExit();
			WaitFor("LeagueBot disconnected");
		}

		private string Next()
		{
			if (!standInLines.TryTake(out var line, 20000))
				throw new TimeoutException("The stand-in printed nothing more");
			return line;
		}

		private void WaitFor(string text)
		{
			while (Next() != text) { }
		}

		/// <summary>
		/// Types a line as a user without waiting for an answer.
		/// </summary>
		public void Type(string line)
		{
			standIn.StandardInput.WriteLine(line);
		}

		/// <summary>
		/// Types a line as a user and returns the bot's next post: where it went ("#general" or
		/// "private to name") and its text.
		/// </summary>
		public (string where, string text) Say(string line)
		{
			Type(line);
			string header;
			while (!(header = Next()).EndsWith("] LeagueBot:")) { }
			var text = new List<string>();
			for (var content = Next(); content != ""; content = Next())
				text.Add(content.Substring(2));
			return (header.Substring(1, header.IndexOf(']') - 1), string.Join("\n", text));
		}

		/// <summary>
		/// Waits up to ten seconds for a line of the bot's console that matches the pattern.
		/// </summary>
		public bool BotLogged(string pattern)
		{
			for (int i = 0; i < 100; i++)
			{
				lock (botLog)
					if (botLog.Any(line => Regex.IsMatch(line, pattern)))
						return true;
				Thread.Sleep(100);
			}
			return false;
		}

		public void Dispose()
		{
			bot.Kill(true);
			standIn.Kill(true);
			bot.WaitForExit();
			standIn.WaitForExit();
			Directory.Delete(folder, true);
		}
	}
}
