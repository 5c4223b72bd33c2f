// Stand-in for the Unity engine: WWW and WWWForm, a real form POST through HttpClient (whose
// default handler honours HTTP_PROXY). A coroutine yielding a WWW resumes on the next frame with
// the request finished, so runs do not depend on how fast the network answers.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task request;

        /// <summary>Posts the form as application/x-www-form-urlencoded.</summary>
        public WWW(string url, WWWForm form) => request = Task.Run(() => Post(url, form));

        /// <summary>Null on success; else e.g. "404 Not Found" or the connection failure's message.</summary>
        public string error { get; private set; }
        public string text { get; private set; } = "";

        internal void Finish() => request.Wait();

        async Task Post(string url, WWWForm form)
        {
            try
            {
                using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false))
                {
                    text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
