// Stand-in for Unity's web requests (UnityEngine.Networking): prints the URL it sends, then makes a real GET
// through HttpClient; with no network, isNetworkError and error say why.
using System;
using System.Net;
using System.Net.Http;

namespace UnityEngine.Networking {
	public class UnityWebRequest {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		string url;
		public bool isNetworkError, isHttpError;
		public string error;
		public DownloadHandler downloadHandler = new DownloadHandler();
		public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public UnityWebRequestAsyncOperation SendWebRequest() {
			Console.WriteLine("UnityWebRequest GET " + url);
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
			client.GetAsync(url).ContinueWith(t => {
				if (t.IsCompletedSuccessfully) {
					isHttpError = !t.Result.IsSuccessStatusCode;
					error = isHttpError ? "HTTP " + (int)t.Result.StatusCode : null;
					downloadHandler.text = t.Result.Content.ReadAsStringAsync().Result;
				} else {
					isNetworkError = true;
					error = t.Exception?.GetBaseException().Message ?? "request cancelled";
				}
				op.done = true;
			});
			return op;
		}
		/// <summary>
		/// Dispose does nothing in this stub; Unity's UnityWebRequest.Dispose releases the
		/// request's native resources.
		/// </summary>
		public void Dispose() { }
	}
	public class DownloadHandler {
		public string text;
	}
	public class UnityWebRequestAsyncOperation : AsyncOperation { }
}
