// Stand-in for the Facebook SDK (sign-in): signs in one local test user (no friends), grants
// the permissions asked for, answers app requests as sent, API posts with success and a user's
// picture with a blank texture (missing art), each callback in a later frame
// (UnityEngine.Engine.Post). Facebook.MiniJSON.Json reads JSON into
// Dictionary<string, object> / List<object> / long / double / string / bool / null.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class FBResult
{
	public string Text;
	public string Error;
	public Texture2D Texture;

	public FBResult(string text)
	{
		Text = text;
	}
}

public static class FB
{
	public const string TestUserId = "100000000000001";
	public const string TestAccessToken = "local-test-user-access-token";

	private static readonly List<string> permissions = new List<string>();
	private static int requestCount = 0;

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = string.Empty;
	public static string AccessToken { get; private set; } = string.Empty;

	public static void Init(Action onInitComplete)
	{
		Engine.Post(() =>
		{
			onInitComplete();
		});
	}

	/// <summary>
	/// scope: comma-separated permissions, e.g. "public_profile,user_friends".
	/// </summary>
	public static void Login(string scope, Action<FBResult> callback)
	{
		Engine.Post(() =>
		{
			IsLoggedIn = true;
			UserId = TestUserId;
			AccessToken = TestAccessToken;
			foreach (string permission in scope.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				if (!permissions.Contains(permission))
				{
					permissions.Add(permission);
				}
			}
			callback(new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + UserId + "\",\"access_token\":\"" + AccessToken + "\"}"));
		});
	}

	public static bool HasPermission(string permission)
	{
		return IsLoggedIn && permissions.Contains(permission);
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = string.Empty;
		AccessToken = string.Empty;
		permissions.Clear();
	}

	public static void LogAppEvent(string eventName, float valueToSum, Dictionary<string, object> parameters)
	{
	}

	/// <summary>
	/// Sends message to the users in to; the answer names the request and its receivers.
	/// </summary>
	public static void AppRequest(string message, string[] to, string data, Action<FBResult> callback)
	{
		Debug.Log("FB app request (" + data + ") to " + string.Join(",", to) + ": " + message);
		requestCount++;
		string text = "{\"request\":\"" + requestCount + "\",\"to\":" + JsonSerializer.Serialize(to) + "}";
		Engine.Post(() => callback(new FBResult(text)));
	}

	/// <summary>
	/// A Graph API POST of formData to query, e.g. "me/feed".
	/// </summary>
	public static void API(string query, Dictionary<string, string> formData, Action<FBResult> callback)
	{
		Debug.Log("FB post " + query + " " + JsonSerializer.Serialize(formData));
		requestCount++;
		string text = "{\"id\":\"" + UserId + "_" + requestCount + "\"}";
		Engine.Post(() => callback(new FBResult(text)));
	}

	/// <summary>
	/// A Graph API GET of query; a user's picture ("UID/picture") comes as a blank texture.
	/// </summary>
	public static void API(string query, Action<FBResult> callback)
	{
		Debug.Log("FB get " + query);
		Engine.Post(() => callback(new FBResult(string.Empty) { Texture = new Texture2D() }));
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return Read(document.RootElement);
			}
		}

		private static object Read(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> obj = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					obj[property.Name] = Read(property.Value);
				}
				return obj;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(Read(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long number;
				if (element.TryGetInt64(out number))
				{
					return number;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
