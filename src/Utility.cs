/*
 * Console logging with an HH:MM:SS stamp, plus wrappers that load or save all users and log around
 * the work; Save("Auto") logs "Autosave started.".
 */
using System;

namespace LeagueBotDiscord
{
	public static class Utility
	{
		public static void Save(string type)
		{
			Log($"{type}save started.");
			User.Save();
			Log($"{type}save finnished.");
		}

		public static void Log(string message)
		{
			// Reads the clock once, so all parts come from the same moment.
			var now = DateTime.Now;
			int h = now.Hour;
			int m = now.Minute;
			int s = now.Second;
			// Pads each part to two digits, so 7 becomes "07".
			string hour = h < 10 ? $"0{h}" : $"{h}";
			string minute = m < 10 ? $"0{m}" : $"{m}";
			string second = s < 10 ? $"0{s}" : $"{s}";
			Console.WriteLine($"{hour}:{minute}:{second} - {message}");
		}

		public static void Load()
		{
			User.Load();
			Console.WriteLine($"Loaded {User.users.Count} users succesfully");
		}
	}
}
