// Stand-in for the Unity engine: WWW and WWWForm, real HTTP. The setting WWW_URL_MAP
// ("prefix=replacement;prefix2=replacement2") rewrites URL prefixes, so the code's fixed addresses reach the
// stand-in server; a URL that does not lead to this machine fails at once and is never contacted.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public sealed class WWW : IWaitable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        public readonly string url;

        private volatile bool done;

        private string body = string.Empty;

        private byte[] data = new byte[0];

        private string err;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            // Unity's WWW requests the URL as given; this stub first swaps in the replacement for
            // the longest WWW_URL_MAP prefix the URL starts with, compared ignoring case, so with
            // an entry P=R the URL P/x is fetched as R/x.
            string target = Map(url, out bool mapped);
            if (!Uri.TryCreate(target, UriKind.Absolute, out Uri uri) || !uri.IsLoopback)
            {
                err = "not on this machine (map it with WWW_URL_MAP): " + url;
                Debug.LogError(err);
                done = true;
                return;
            }
            Task.Run(() => Fetch(target, form));
        }

        public bool isDone
        {
            get { return done; }
        }

        public string text
        {
            get { return body; }
        }

        public byte[] bytes
        {
            get { return data; }
        }

        /// <summary>Null when the request succeeded.</summary>
        public string error
        {
            get { return err; }
        }

        /// <summary>The image stays a blank placeholder.</summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
        }

        private async Task Fetch(string target, WWWForm form)
        {
            try
            {
                using (HttpResponseMessage r = form == null
                    ? await client.GetAsync(target)
                    : await client.PostAsync(target, new FormUrlEncodedContent(form.fields)))
                {
                    data = await r.Content.ReadAsByteArrayAsync();
                    body = Encoding.UTF8.GetString(data);
                    if (!r.IsSuccessStatusCode)
                    {
                        err = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                err = e.Message;
            }
            finally
            {
                done = true;
            }
        }

        private static string Map(string url, out bool mapped)
        {
            mapped = false;
            string best = null;
            string replacement = null;
            foreach (string entry in (Environment.GetEnvironmentVariable("WWW_URL_MAP") ?? string.Empty).Split(';'))
            {
                int eq = entry.IndexOf('=');
                if (eq > 0)
                {
                    string prefix = entry.Substring(0, eq).Trim();
                    if (url.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && (best == null || prefix.Length > best.Length))
                    {
                        best = prefix;
                        replacement = entry.Substring(eq + 1).Trim();
                    }
                }
            }
            if (best == null)
            {
                return url;
            }
            mapped = true;
            return replacement + url.Substring(best.Length);
        }
    }
}
