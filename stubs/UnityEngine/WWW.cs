// Stand-in for UnityEngine.WWW (not the engine): a real HTTP POST, and asset bundles read from
// file:// URLs. The WWW_URL_REWRITE setting ("from=to") rewrites a URL prefix, so that a run
// can point the game at a replacement server on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient _client = new HttpClient();
        private readonly Task _task = Task.CompletedTask;

        public string error { get; private set; }
        public string text { get; private set; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public bool isDone
        {
            get { return _task.IsCompleted; }
        }

        private WWW()
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            _task = Post(Rewrite(url), postData, headers);
        }

        /// <summary>
        /// Reads the bundle at once; a missing file, or one that is not an asset bundle, is an error.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW www = new WWW();
            try
            {
                byte[] header = File.ReadAllBytes(new Uri(url).LocalPath).Take(7).ToArray();
                if (System.Text.Encoding.ASCII.GetString(header) != "UnityFS")
                    www.error = "Cannot load asset bundle: " + url + " is not an asset bundle";
            }
            catch (Exception e)
            {
                www.error = e.Message;
            }
            return www;
        }

        private static string Rewrite(string url)
        {
            string setting = Environment.GetEnvironmentVariable("WWW_URL_REWRITE");
            int split = setting == null ? -1 : setting.IndexOf('=');
            if (split > 0 && url.StartsWith(setting.Substring(0, split)))
                return setting.Substring(split + 1) + url.Substring(split);
            return url;
        }

        private async Task Post(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new ByteArrayContent(postData);
                foreach (KeyValuePair<string, string> h in headers)
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                HttpResponseMessage response = await _client.SendAsync(request);
                foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers.Concat(response.Content.Headers))
                    responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
