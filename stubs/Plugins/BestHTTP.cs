// Stand-in for the BestHTTP plug-in: HTTPRequest does real HTTP with HttpClient on a background task
// (a form POST when fields were added, else a GET) and hands the result to the game on the main thread
// in a later frame (through Engine.Post): State, Response, Exception, then OnProgress and the callback.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
	public delegate void OnRequestFinishedDelegate(HTTPRequest req, HTTPResponse resp);

	public delegate void OnDownloadProgressDelegate(HTTPRequest req, int downloaded, int length);

	// Order as in BestHTTP: the game waits with `State < Finished`.
	public enum HTTPRequestStates
	{
		Initial,
		Queued,
		Processing,
		Finished,
		Error,
		Aborted,
		ConnectionTimedOut,
		TimedOut
	}

	public class HTTPResponse
	{
		public int StatusCode;
		public byte[] Data;

		public bool IsSuccess
		{
			get { return StatusCode >= 200 && StatusCode < 300; }
		}

		public string DataAsText
		{
			get { return Encoding.UTF8.GetString(Data); }
		}
	}

	public class HTTPRequest
	{
		static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		public Uri Uri;
		public HTTPRequestStates State;
		public HTTPResponse Response;
		public Exception Exception;
		public OnRequestFinishedDelegate Callback;
		public OnDownloadProgressDelegate OnProgress;

		List<KeyValuePair<string, string>> _fields;

		public HTTPRequest(Uri uri)
		{
			Uri = uri;
		}

		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			Callback = callback;
		}

		public void AddField(string fieldName, string value)
		{
			if (_fields == null)
			{
				_fields = new List<KeyValuePair<string, string>>();
			}
			_fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public HTTPRequest Send()
		{
			State = HTTPRequestStates.Processing;
			Response = null;
			Exception = null;
			HttpRequestMessage message = new HttpRequestMessage(_fields == null ? HttpMethod.Get : HttpMethod.Post, Uri);
			if (_fields != null)
			{
				message.Content = new FormUrlEncodedContent(_fields);
			}
			Engine.Track(Task.Run(() => Run(message)));
			return this;
		}

		async Task Run(HttpRequestMessage message)
		{
			HTTPResponse response = null;
			Exception exception = null;
			HTTPRequestStates state;
			int length = 0;
			try
			{
				using (HttpResponseMessage reply = await _client.SendAsync(message))
				{
					response = new HTTPResponse();
					response.StatusCode = (int)reply.StatusCode;
					response.Data = await reply.Content.ReadAsByteArrayAsync();
					length = (int)(reply.Content.Headers.ContentLength ?? response.Data.Length);
				}
				state = HTTPRequestStates.Finished;
			}
			catch (TaskCanceledException e)
			{
				exception = e;
				state = HTTPRequestStates.TimedOut;
			}
			catch (Exception e)
			{
				exception = e;
				state = HTTPRequestStates.Error;
			}
			Engine.Post(() => Finish(state, response, exception, length));
		}

		void Finish(HTTPRequestStates state, HTTPResponse response, Exception exception, int length)
		{
			State = state;
			Response = response;
			Exception = exception;
			if (response != null && OnProgress != null)
			{
				OnProgress(this, response.Data.Length, length);
			}
			if (Callback != null)
			{
				Callback(this, response);
			}
		}

		// The reply is read whole, so nothing stays open to release.
		public void Dispose()
		{
		}
	}
}
