// Stand-in for UnityEngine.WWW and WWWForm: real HTTP requests (GET, or POST of the form's fields) on a shared HttpClient; a coroutine waits on a WWW until it is done.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool finished;
        byte[] body = Array.Empty<byte>();
        string err;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            Engine.WwwStart();
            Task.Run(async () =>
            {
                try
                {
                    using var r = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    body = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { err = e.Message; }
                finally { finished = true; Engine.WwwDone(); }
            });
        }

        public bool isDone => finished;
        public string error => finished ? err : null;
        public byte[] bytes => finished ? body : Array.Empty<byte>();
        public string text => Encoding.UTF8.GetString(bytes);
        public void LoadImageIntoTexture(Texture2D tex) => tex.Load(bytes);
        /// <summary>
        /// This does nothing, so a request in flight runs on, while Unity's Dispose aborts it.
        /// </summary>
        public void Dispose() { }
    }
}
