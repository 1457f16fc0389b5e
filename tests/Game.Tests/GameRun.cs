// Test helper: runs the player as a user does (its own process, typed commands on standard input)
// against the server stand-in started in this process; each run gets the data folder it is given.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
	public static readonly GameServer.Server Server = StartServer();

	static GameServer.Server StartServer()
	{
		GameServer.Server server = new GameServer.Server();
		server.Start(new Uri(DeadUrl()).Port);
		return server;
	}

	// A local address nothing listens on.
	public static string DeadUrl()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return "http://127.0.0.1:" + port + "/";
	}

	public static string NewDataDir()
	{
		return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	}

	// What the player printed (standard output, then standard error) for these commands.
	public static string PlayIn(string dataDir, params string[] commands)
	{
		return Run(Server.BaseUrl, dataDir, new Action[0], commands);
	}

	// Runs the player against url; a "#TEXT" command waits until the player has printed TEXT, then
	// does the next of the actions (e.g. stops or starts the server). A "?OBJECT TEXT" command runs
	// the game a second at a time and shows OBJECT until TEXT shows (two minutes at most): for what
	// comes after a random number of cascades.
	public static string Run(string url, string dataDir, Action[] actions, params string[] commands)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		info.RedirectStandardInput = true;
		info.StandardInputEncoding = new UTF8Encoding(false);
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		info.Environment["GAME_SERVER_URL"] = url;
		info.Environment["GAME_DATA_DIR"] = dataDir;
		StringBuilder output = new StringBuilder();
		int next = 0;
		using (Process p = Process.Start(info))
		{
			p.OutputDataReceived += (s, e) => { lock (output) { output.Append(e.Data).Append('\n'); } };
			p.BeginOutputReadLine();
			Task<string> err = p.StandardError.ReadToEndAsync();
			foreach (string c in commands)
			{
				if (c.StartsWith("?"))
				{
					Poll(p, output, c.Substring(1, c.IndexOf(' ') - 1), c.Substring(c.IndexOf(' ') + 1));
					continue;
				}
				if (!c.StartsWith("#"))
				{
					p.StandardInput.WriteLine(c);
					p.StandardInput.Flush();
					continue;
				}
				Stopwatch watch = Stopwatch.StartNew();
				while (!Printed(output, c.Substring(1)))
				{
					Assert.True(watch.Elapsed.TotalSeconds < 60, "the player did not print " + c.Substring(1));
					Thread.Sleep(50);
				}
				actions[next++]();
			}
			p.StandardInput.Close();
			Assert.True(p.WaitForExit(120000), "the player did not end");
			p.WaitForExit();
			return output + err.Result;
		}
	}

	static void Poll(Process p, StringBuilder output, string target, string text)
	{
		int from;
		lock (output)
		{
			from = output.Length;
		}
		for (int second = 0; second < 120; second++)
		{
			// The player answers a show of an object that isn't there at once: the round's end (looked
			// for in this poll's output only, since an earlier poll printed the same marks).
			string mark = "no active object: round" + second + "\n";
			p.StandardInput.WriteLine("wait 1\nshow " + target + "\nshow round" + second);
			p.StandardInput.Flush();
			while (!Since(output, from).Contains(mark))
			{
				Assert.False(p.HasExited, "the player ended");
				Thread.Sleep(20);
			}
			if (Since(output, from).Contains(text))
			{
				return;
			}
		}
	}

	static string Since(StringBuilder output, int from)
	{
		lock (output)
		{
			return output.ToString(from, output.Length - from);
		}
	}

	static bool Printed(StringBuilder output, string text)
	{
		lock (output)
		{
			return output.ToString().Contains(text);
		}
	}

	// What the last show of OBJECT printed (and anything after it).
	public static string LastShow(string output, string target)
	{
		return output.Substring(output.LastIndexOf("\n" + target + "\n") + 1);
	}

	// A run whose player prints the game's log too.
	public static string WithLog(Func<string> run)
	{
		Environment.SetEnvironmentVariable("GAME_LOG", "1");
		try
		{
			return run();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_LOG", null);
		}
	}

	public static string Play(params string[] commands)
	{
		return PlayIn(NewDataDir(), commands);
	}

	// Guest login from the title into the lobby, then the commands.
	public static string InLobby(params string[] commands)
	{
		string output = Play(new[] { "send Title touchBtnGeust", "wait 10" }.Concat(commands).ToArray());
		Assert.Contains("scene: WorldMap_Optimizing", output);
		return output;
	}
}
