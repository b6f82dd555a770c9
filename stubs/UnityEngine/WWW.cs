// Stand-in for the Unity engine (UnityEngine.WWW): real requests through HttpClient for http(s) (POST when
// there is a body) and file reads for file://; error is "<code> <reason>" for a status that is not 2xx.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient s_client = new HttpClient();
        private readonly Task m_task;
        private byte[] m_bytes;
        private string m_error;
        private readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            m_task = url.StartsWith("file://") ? Task.Run(() => ReadFile(url)) : Request(url, postData);
        }

        public bool isDone
        {
            get { return m_task.IsCompleted; }
        }

        public string error
        {
            get { return isDone ? m_error : null; }
        }

        public byte[] bytes
        {
            get { return isDone && m_bytes != null ? m_bytes : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return isDone ? m_headers : new Dictionary<string, string>(); }
        }

        public Texture2D texture
        {
            get
            {
                // Unlike Unity, which decodes the downloaded image into a texture of its real
                // size, this gives a 2 by 2 Texture2D that only holds the raw bytes.
                Texture2D texture = new Texture2D(2, 2);
                texture.m_bytes = bytes;
                return texture;
            }
        }

        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }

        /// <summary>
        /// Unlike Unity, where Dispose aborts an unfinished request and frees it, this does
        /// nothing, and the request or file read keeps running.
        /// </summary>
        public void Dispose()
        {
        }

        private void ReadFile(string fileUrl)
        {
            // As the engine does, whatever follows "file://" is the path, extra slashes included.
            string path = Uri.UnescapeDataString(fileUrl.Substring("file://".Length));
            try
            {
                m_bytes = System.IO.File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_error = "Couldn't open file " + path + ": " + e.Message;
            }
        }

        private async Task Request(string requestUrl, byte[] postData)
        {
            try
            {
                HttpResponseMessage response;
                if (postData != null)
                {
                    ByteArrayContent content = new ByteArrayContent(postData);
                    content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    response = await s_client.PostAsync(requestUrl, content).ConfigureAwait(false);
                }
                else
                {
                    response = await s_client.GetAsync(requestUrl).ConfigureAwait(false);
                }
                m_headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
                {
                    m_headers[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                }
                foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers)
                {
                    m_headers[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                }
                m_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
        }
    }
}
