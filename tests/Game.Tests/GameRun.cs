// Test helper: runs the player as a user does (its own process, typed commands on standard input)
// against the server stand-in started in this process; each run gets the data folder it is given.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
	public static readonly GameServer.Server Server = StartServer();

	static GameServer.Server StartServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameServer.Server server = new GameServer.Server();
		server.Start(port);
		return server;
	}

	public static string NewDataDir()
	{
		return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	}

	// What the player printed (standard output, then standard error) for these commands.
	public static string PlayIn(string dataDir, params string[] commands)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		info.RedirectStandardInput = true;
		info.StandardInputEncoding = new System.Text.UTF8Encoding(false);
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		info.Environment["GAME_SERVER_URL"] = Server.BaseUrl;
		info.Environment["GAME_DATA_DIR"] = dataDir;
		using (Process p = Process.Start(info))
		{
			Task<string> err = p.StandardError.ReadToEndAsync();
			Task<string> output = p.StandardOutput.ReadToEndAsync();
			foreach (string c in commands)
			{
				p.StandardInput.WriteLine(c);
			}
			p.StandardInput.Close();
			Assert.True(p.WaitForExit(120000), "the player did not end");
			return output.Result + err.Result;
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
