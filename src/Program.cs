/*
 * Starts the bot. It builds the socket client and command service, loads saved users, registers
 * the command modules found in the entry assembly, logs in with the configured token and sets the
 * shown game. A message runs as a command when it starts with the prefix and a space, or with a
 * mention of the bot, and any failure reason is echoed to the channel. After startup MainAsync
 * never returns and saves all users every five minutes.
 */
using Discord;
using Discord.Commands;
using Discord.WebSocket;
using System;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;
using System.Reflection;
using LiteDB;
using System.Net.Http;
using Discord.Net.Rest;

namespace LeagueBotDiscord
{
	class Program
    {
		private DiscordSocketClient client;
		public static CommandService commands { get; private set; }
		private IServiceProvider service;
		static void Main(string[] args)
			=> new Program().MainAsync().GetAwaiter().GetResult();

		public async Task MainAsync()
        {
			// The provider ignores the URL it is given and always uses the configured ApiUrl.
			client = new DiscordSocketClient(new DiscordSocketConfig { GatewayIntents = GatewayIntents.AllUnprivileged | GatewayIntents.MessageContent, RestClientProvider = url => DefaultRestClientProvider.Instance(Config.FindString("ApiUrl")) });
			commands = new CommandService();
			service = new ServiceCollection().BuildServiceProvider();
			// Users are loaded before commands are wired and before login, so no command sees an
			// empty list.
			Utility.Load();
			await InstallCommands();
			await client.LoginAsync(TokenType.Bot, Config.FindString("BotToken"));
			await client.StartAsync();
			client.Log += Log;
			await client.SetGameAsync(Config.FindString("Game"));
			while (true)
			{
				Utility.Save("Auto");
				await Task.Delay(300 * 1000);
			}
		}
		private Task Log(LogMessage msg)
		{
			Utility.Log(msg.Message);
			return Task.FromResult(true);
		}

		public async Task InstallCommands()
		{
			client.MessageReceived += HandleCommand;
			await commands.AddModulesAsync(Assembly.GetEntryAssembly(), service);
		}

		public async Task HandleCommand(SocketMessage messageParam)
		{
			var message = messageParam as SocketUserMessage;
			if (message == null)
				return;
			int argpos = 0;

			// With prefix "!", the text "! team info" matches and argpos lands after the space, so
			// parsing starts at "team".
			if (!(message.HasStringPrefix(string.Format("{0} ", Config.FindString("Prefix")), ref argpos) || message.HasMentionPrefix(client.CurrentUser, ref argpos)))
				return;

			var context = new CommandContext(client, message);

			if (context.User.IsBot)
				return;
			var result = await commands.ExecuteAsync(context, argpos, service);
			if (!result.IsSuccess)
			{
				if (result.ErrorReason == "Unknown command.")
					await context.Channel.SendMessageAsync($"Unknown command, try {Config.FindString("Prefix")} Commands to see all available commands");
				else
					await context.Channel.SendMessageAsync(result.ErrorReason);
			}
		}
	}
}
