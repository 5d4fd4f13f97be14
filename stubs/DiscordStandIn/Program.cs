// A stand-in for Discord's servers, for running the bot here, where Discord can't be reached.
// It serves only what the bot's calls reach: a few REST routes under /api/v10/ and the gateway
// websocket, for one guild with one channel, #general. Each line on standard input is one chat
// message in #general, "name: text" ("name (bot): text" speaks as a bot account); "@name" in the
// text mentions that user. Every message the bot posts is printed, marked with where it went.
// Start: dotnet run --project stubs/DiscordStandIn -- [port] (6789 unless given).
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

var port = args.Length > 0 ? args[0] : "6789";
var botName = "LeagueBot";
long counter = 0;
// Snowflake-sized ids: milliseconds since 2015 in the high bits, a counter in the low ones.
ulong NewId() => ((ulong)(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1420070400000) << 22) + (ulong)Interlocked.Increment(ref counter);
var ids = new ConcurrentDictionary<string, ulong>();
var names = new ConcurrentDictionary<ulong, string>();
var dms = new ConcurrentDictionary<ulong, ulong>();
var bots = new HashSet<string> { botName };
var members = new List<string> { botName };
ulong guild = NewId(), channel = NewId();
ulong IdOf(string name) => ids.GetOrAdd(name, n => { var id = NewId(); names[id] = n; return id; });
IdOf(botName);

WebSocket gateway = null;
var ready = new TaskCompletionSource();
var sendLock = new SemaphoreSlim(1);
int sequence = 0;

JsonObject User(string name) => new JsonObject { ["id"] = IdOf(name).ToString(), ["username"] = name, ["discriminator"] = "0", ["bot"] = bots.Contains(name) };

async Task Send(int op, JsonNode d, string t = null)
{
	var frame = new JsonObject { ["op"] = op, ["d"] = d };
	if (t != null)
	{
		frame["t"] = t;
		frame["s"] = Interlocked.Increment(ref sequence);
	}
	await sendLock.WaitAsync();
	try { await gateway.SendAsync(Encoding.UTF8.GetBytes(frame.ToJsonString()), WebSocketMessageType.Text, true, default); }
	finally { sendLock.Release(); }
}

void ShowGame(JsonNode presence)
{
	var game = presence?["activities"]?.AsArray().FirstOrDefault()?["name"];
	if (game != null)
		Console.WriteLine($"{botName} is playing {game}");
}

async Task Join(string name)
{
	lock (members)
	{
		if (members.Contains(name))
			return;
		members.Add(name);
	}
	await Send(0, new JsonObject { ["guild_id"] = guild.ToString(), ["user"] = User(name) }, "GUILD_MEMBER_ADD");
	Console.WriteLine($"{name} joined the server");
}

async Task Identified()
{
	await Send(0, new JsonObject
	{
		["v"] = 10,
		["user"] = User(botName),
		["guilds"] = new JsonArray(new JsonObject { ["id"] = guild.ToString(), ["unavailable"] = true }),
		["private_channels"] = new JsonArray(),
		["session_id"] = NewId().ToString()
	}, "READY");
	JsonNode[] memberList;
	lock (members)
		memberList = members.Select(name => (JsonNode)new JsonObject { ["user"] = User(name) }).ToArray();
	await Send(0, new JsonObject
	{
		["id"] = guild.ToString(),
		["name"] = "League",
		["unavailable"] = false,
		// View channel, send messages and read history for everyone.
		["roles"] = new JsonArray(new JsonObject { ["id"] = guild.ToString(), ["name"] = "@everyone", ["permissions"] = "68608" }),
		["members"] = new JsonArray(memberList),
		["channels"] = new JsonArray(new JsonObject { ["id"] = channel.ToString(), ["name"] = "general", ["type"] = 0 }),
		["threads"] = new JsonArray(),
		["presences"] = new JsonArray(),
		["voice_states"] = new JsonArray(),
		["guild_scheduled_events"] = new JsonArray()
	}, "GUILD_CREATE");
	Console.WriteLine($"{botName} is online in #general");
	ready.TrySetResult();
}

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
var app = builder.Build();
app.UseWebSockets();

app.MapGet("/api/v10/gateway/bot", () => Results.Json(new { url = $"ws://127.0.0.1:{port}/gateway" }));

app.MapPost("/api/v10/users/@me/channels", async (HttpRequest request) =>
{
	var body = await JsonNode.ParseAsync(request.Body);
	var recipient = ulong.Parse((string)body["recipient_id"]);
	var dm = dms.GetOrAdd(recipient, r => NewId());
	return Results.Json(new { id = dm.ToString(), type = 1 });
});

app.MapPost("/api/v10/channels/{id}/messages", async (ulong id, HttpRequest request) =>
{
	var body = await JsonNode.ParseAsync(request.Body);
	var content = (string)body["content"] ?? "";
	var recipient = dms.FirstOrDefault(dm => dm.Value == id).Key;
	var where = id == channel ? "#general" : $"private to {names.GetValueOrDefault(recipient, "?")}";
	Console.WriteLine($"[{where}] {botName}:\n{string.Join("\n", content.Split('\n').Select(line => "| " + line))}\n");
	return Results.Json(new { id = NewId().ToString(), channel_id = id.ToString(), content, type = 0, author = User(botName) });
});

app.Map("/gateway", async (HttpContext http) =>
{
	if (!http.WebSockets.IsWebSocketRequest)
	{
		http.Response.StatusCode = 400;
		return;
	}
	var socket = await http.WebSockets.AcceptWebSocketAsync();
	gateway = socket;
	Console.WriteLine($"{botName} connected");
	await Send(10, new JsonObject { ["heartbeat_interval"] = 41250 });
	var buffer = new byte[4096];
	try
	{
		while (socket.State == WebSocketState.Open)
		{
			var text = new MemoryStream();
			WebSocketReceiveResult result;
			do
			{
				result = await socket.ReceiveAsync(buffer, default);
				text.Write(buffer, 0, result.Count);
			} while (!result.EndOfMessage);
			if (result.MessageType == WebSocketMessageType.Close)
				break;
			var frame = JsonNode.Parse(text.ToArray());
			switch ((int)frame["op"])
			{
				case 1: await Send(11, null); break;
				case 2: ShowGame(frame["d"]["presence"]); await Identified(); break;
				case 3: ShowGame(frame["d"]); break;
				// A resumed session is refused, so that the bot identifies again.
				case 6: await Send(9, false); break;
			}
		}
	}
	// A connection the bot dropped ends in one of several exceptions, depending on how it went.
	catch (Exception) { }
	// Lines typed from now on wait for the next connection to be ready.
	if (gateway == socket && ready.Task.IsCompleted)
		ready = new TaskCompletionSource();
	Console.WriteLine($"{botName} disconnected");
});

_ = Task.Run(async () =>
{
	string line;
	while ((line = Console.ReadLine()) != null)
	{
		var colon = line.IndexOf(':');
		if (colon < 1)
			continue;
		var name = line[..colon].Trim();
		var text = line[(colon + 1)..].Trim();
		if (name.EndsWith("(bot)"))
		{
			name = name[..^5].Trim();
			bots.Add(name);
		}
		await ready.Task;
		try
		{
			await Join(name);
			foreach (Match mention in Regex.Matches(text, @"@(\w+)"))
				await Join(mention.Groups[1].Value);
			text = Regex.Replace(text, @"@(\w+)", mention => $"<@{IdOf(mention.Groups[1].Value)}>");
			await Send(0, new JsonObject
			{
				["id"] = NewId().ToString(),
				["channel_id"] = channel.ToString(),
				["guild_id"] = guild.ToString(),
				["author"] = User(name),
				["content"] = text,
				["type"] = 0
			}, "MESSAGE_CREATE");
		}
		catch (Exception)
		{
			Console.WriteLine($"{botName} is not connected");
		}
	}
});

app.Run($"http://127.0.0.1:{port}");
