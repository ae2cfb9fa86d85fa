// Stand-in for Unity's WWW (engine not available here): a real HTTP GET, started at once; a
// coroutine that yields it waits until the answer (or the failure) is in.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<(string text, string error)> request;

        public WWW(string url)
        {
            this.url = url;
            request = Task.Run(async () =>
            {
                try
                {
                    using (var response = await client.GetAsync(url))
                    {
                        var body = await response.Content.ReadAsStringAsync();
                        return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                    }
                }
                catch (Exception e)
                {
                    return ("", e.Message);
                }
            });
        }

        public string url { get; }
        public bool isDone => request.IsCompleted;
        public string text => isDone ? request.Result.text : "";
        public string error => isDone ? request.Result.error : null;
        public override bool keepWaiting => !isDone;

        /// <summary>The answer is read in full when it comes, so no connection is left to release.</summary>
        public void Dispose() { }
    }
}
