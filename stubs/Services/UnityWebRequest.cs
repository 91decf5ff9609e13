// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP GET made with HttpClient. The request
// runs to its end when it is sent, so the simulated frames never outrun the real network.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal void Finish()
        {
            progress = 1f;
            Interlocked.MemoryBarrier();   // results are written before isDone is seen
            isDone = true;
        }
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();

        readonly string url;
        UnityWebRequestAsyncOperation operation;

        UnityWebRequest(string url) { this.url = url; }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) return operation;
            operation = new UnityWebRequestAsyncOperation();
            // The whole request runs to its end inside this call, so the operation is already done
            // when it is returned. In Unity it completes on later frames.
            Fetch().GetAwaiter().GetResult();
            return operation;
        }

        async Task Fetch()
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    downloadHandler.text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    int code = (int)response.StatusCode;
                    if (code >= 400)
                    {
                        isHttpError = true;
                        error = "HTTP/1.1 " + code + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = "Cannot connect to destination host: " + e.Message;
            }
            finally
            {
                operation.Finish();
            }
        }
    }
}
