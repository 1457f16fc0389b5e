// Stand-in for the game's server: starts the server on 127.0.0.1, port from GAME_SERVER_PORT
// (default 8080), prints one line when it listens and runs until Ctrl+C or a termination signal.
namespace GameServer
{
	public class Program
	{
		public static void Main(string[] args)
		{
			int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8080");
			Server server = new Server();
			server.Start(port);
			Console.WriteLine("game server listening on " + server.BaseUrl + " (" + server.Levels.Count + " level files)");
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				stop.Set();
			};
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
			stop.WaitOne();
			server.Stop();
		}
	}
}
