// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequest, a real HTTP GET through HttpClient
// (the default proxy and the proxy environment variables apply).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private readonly string m_Url;
        private UnityWebRequestAsyncOperation m_Operation;

        public UnityWebRequest(string url)
        {
            m_Url = url;
            // A buffer download handler is attached here, while Unity's url-only constructor
            // leaves downloadHandler null and only Get attaches one.
            downloadHandler = new DownloadHandlerBuffer();
        }

        // Seconds; 0 waits without limit.
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }

        public bool isDone
        {
            get { return m_Operation != null && m_Operation.isDone; }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call here returns the same operation, while Unity throws when a request is
            // sent twice.
            if (m_Operation == null)
            {
                m_Operation = new UnityWebRequestAsyncOperation();
                Task.Run(() => Fetch());
            }
            return m_Operation;
        }

        public AsyncOperation Send()
        {
            return SendWebRequest();
        }

        // The download is dropped; the HttpClient and its response are released once fetched.
        public void Dispose()
        {
            downloadHandler = null;
        }

        private async Task Fetch()
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = timeout > 0 ? TimeSpan.FromSeconds(timeout) : System.Threading.Timeout.InfiniteTimeSpan;
                    using (HttpResponseMessage response = await client.GetAsync(m_Url).ConfigureAwait(false))
                    {
                        responseCode = (long)response.StatusCode;
                        downloadHandler.m_Data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    }
                }
            }
            catch (Exception)
            {
                isNetworkError = true;
            }
            m_Operation.isDone = true;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation()
        {
        }
    }

    public class DownloadHandler
    {
        internal byte[] m_Data;

        public string text
        {
            get { return m_Data == null ? null : System.Text.Encoding.UTF8.GetString(m_Data); }
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
