// Stand-in for the game's server: an HttpListener on http://127.0.0.1:PORT/ that answers each
// c_url address (BASE + the field name in lower case) with the XML c_xml reads, gzip-compressed
// (no Content-Encoding header) where the client unzips, and serves the asset-bundle list and files
// under assetbundle/. The form is read from the query string and from a url-encoded or multipart
// body alike; a request that names no player is answered 404, as a server that can't find the
// player would. State lives in memory for the life of the server; the settings come from the
// environment (GAME_SERVER_*) and may be changed on the fields.
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace GameServer
{
	public class Server
	{
		private static readonly HashSet<string> ZIPPED = new HashSet<string> { "game_info", "game_info_nf", "jewel_refresh", "jewel_refresh_nf" };

		public int Port;
		public string NetworkKey;
		public string SignedKey;
		/// <summary>Clients whose userversion is below CurrentVersion are asked to update, below OldestVersion they must (0: nobody).</summary>
		public int CurrentVersion = Setting("GAME_SERVER_CURRENT_VERSION");
		public int OldestVersion = Setting("GAME_SERVER_OLDEST_VERSION");
		/// <summary>Offers, off by default: the starter pack (1), the cohort offer's and the sale's seconds left.</summary>
		public int StarterPack = Setting("GAME_SERVER_STARTERPACK");
		public int CohortSeconds = Setting("GAME_SERVER_COHORT_SECONDS");
		public int SaleSeconds = Setting("GAME_SERVER_SALE_SECONDS");

		public readonly object Lock = new object();
		public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
		public List<Level> Levels;

		private string _root;
		private HttpListener _listener;
		private Thread _thread;
		private Handlers _handlers;

		public Server(string root = null)
		{
			_root = root ?? AppContext.BaseDirectory;
			Levels = Level.LoadAll(Path.Combine(_root, "levels"));
			NetworkKey = Crypto.NewNetworkKey();
			SignedKey = Crypto.Encrypt(NetworkKey, Crypto.USER_KEY);
			_handlers = new Handlers(this);
		}

		private static int Setting(string name)
		{
			return int.Parse(Environment.GetEnvironmentVariable(name) ?? "0");
		}

		public string BaseUrl
		{
			get { return "http://127.0.0.1:" + Port + "/"; }
		}

		public void Start(int port)
		{
			Port = port;
			_listener = new HttpListener();
			_listener.Prefixes.Add(BaseUrl);
			_listener.Start();
			_thread = new Thread(Loop);
			_thread.IsBackground = true;
			_thread.Start();
		}

		public void Stop()
		{
			_listener.Close();
			_thread.Join();
		}

		/// <summary>Level files repeat to fill the level numbers: level n uses file (n-1) % count.</summary>
		public Level LevelFor(int gid)
		{
			return Levels[(Math.Max(gid, 1) - 1) % Levels.Count];
		}

		private void Loop()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = _listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("game server: " + context.Request.Url + ": " + e);
					Send(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.Trim('/');
			if (path.StartsWith("assetbundle/"))
			{
				string file = Path.GetFullPath(Path.Combine(_root, path));
				if (!file.StartsWith(Path.Combine(_root, "assetbundle")) || !File.Exists(file))
				{
					Send(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
					return;
				}
				Send(context.Response, 200, "application/octet-stream", File.ReadAllBytes(file));
				return;
			}

			Dictionary<string, string> form = ReadForm(context.Request);
			if (path != "get_map_all" && !Handlers.NamesPlayer(form))
			{
				Send(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("no player named in the request"));
				return;
			}
			XElement reply;
			lock (Lock)
			{
				reply = _handlers.Handle(path, form);
			}
			if (reply == null)
			{
				Send(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("unknown address " + path));
				return;
			}
			byte[] body = Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting));
			if (ZIPPED.Contains(path))
			{
				MemoryStream zipped = new MemoryStream();
				using (GZipStream gz = new GZipStream(zipped, CompressionLevel.Optimal, true))
				{
					gz.Write(body, 0, body.Length);
				}
				Send(context.Response, 200, "application/octet-stream", zipped.ToArray());
				return;
			}
			Send(context.Response, 200, "text/xml; charset=utf-8", body);
		}

		private static void Send(HttpListenerResponse response, int status, string type, byte[] body)
		{
			response.StatusCode = status;
			response.ContentType = type;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			Add(form, request.QueryString);
			if (!request.HasEntityBody)
			{
				return form;
			}
			byte[] body;
			using (MemoryStream ms = new MemoryStream())
			{
				request.InputStream.CopyTo(ms);
				body = ms.ToArray();
			}
			string type = request.ContentType ?? string.Empty;
			if (type.StartsWith("multipart/form-data"))
			{
				ReadMultipart(form, Encoding.UTF8.GetString(body), type.Substring(type.IndexOf("boundary=") + 9).Trim('"'));
			}
			else
			{
				Add(form, HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));
			}
			return form;
		}

		private static void Add(Dictionary<string, string> form, System.Collections.Specialized.NameValueCollection values)
		{
			foreach (string key in values.AllKeys)
			{
				if (key != null)
				{
					form[key] = values[key];
				}
			}
		}

		private static void ReadMultipart(Dictionary<string, string> form, string body, string boundary)
		{
			foreach (string part in body.Split("--" + boundary))
			{
				int head = part.IndexOf("\r\n\r\n");
				int name = part.IndexOf("name=\"");
				if (head < 0 || name < 0 || name > head)
				{
					continue;
				}
				string key = part.Substring(name + 6, part.IndexOf('"', name + 6) - name - 6);
				string value = part.Substring(head + 4);
				form[key] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
			}
		}
	}
}
