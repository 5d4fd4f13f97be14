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
			// Reads the clock three times, so near a second or minute boundary the parts can come
			// from different moments.
			int h = DateTime.Now.Hour;
			int m = DateTime.Now.Minute;
			int s = DateTime.Now.Second;
			// Zero-pads to two digits, so 9:05:03 prints as "09:05:03".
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
