// Stand-in for the Facebook SDK for Unity (Facebook.Unity): it initialises but is never logged in; every login,
// request, share or graph call ends with its callback reporting cancelled or failed, on a later frame (as from the network).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET }

	public interface IResult { string Error { get; } bool Cancelled { get; } }
	public interface ILoginResult : IResult { }
	public interface IAppRequestResult : IResult { IEnumerable<string> To { get; } }
	public interface IShareResult : IResult { }
	public interface IGraphResult : IResult { IDictionary<string, object> ResultDictionary { get; } Texture2D Texture { get; } }

	class Result : ILoginResult, IAppRequestResult, IShareResult, IGraphResult
	{
		public Result(bool cancelled, string error) { Cancelled = cancelled; Error = error; }
		public string Error { get; private set; }
		public bool Cancelled { get; private set; }
		public IEnumerable<string> To { get { return new string[0]; } }
		public IDictionary<string, object> ResultDictionary { get { return null; } }
		public Texture2D Texture { get { return null; } }
	}

	public static class FB
	{
		public static bool IsLoggedIn { get { return false; } }

		public static void Init() { }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Answer(callback, new Result(true, null));
		}

		public static void LogOut() { }

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
			int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			Answer(callback, new Result(true, null));
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Answer(callback, new Result(true, null));
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture,
			string mediaSource, FacebookDelegate<IShareResult> callback)
		{
			Answer(callback, new Result(true, null));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			Answer(callback, new Result(false, "An active access token must be used to query information about the current user."));
		}

		static readonly List<Action> sPending = new List<Action>();
		static GameObject sRunner;

		static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
		{
			if (callback == null) return;
			if (sRunner == null)
			{
				sPending.Clear();    // the runner only goes with the whole world (Engine.Reset): so do its answers
				sRunner = new GameObject("[Facebook]");
				sRunner.AddComponent<FacebookAnswers>();
				UnityEngine.Object.DontDestroyOnLoad(sRunner);
			}
			sPending.Add(() => callback(result));
		}

		// Answers asked for during a frame are delivered in the next one.
		internal class FacebookAnswers : MonoBehaviour
		{
			void Update()
			{
				Action[] due = sPending.ToArray();
				sPending.Clear();
				foreach (Action answer in due) answer();
			}
		}
	}
}
