// Stand-in for UnityEngine.WWW (Unity engine): reads a local file:// URL at once; any other URL gives no bytes.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        private readonly byte[] data;

        public WWW(string url)
        {
            data = new byte[0];
            try
            {
                if (url != null && url.StartsWith("file://", StringComparison.Ordinal))
                {
                    string path = new Uri(url).LocalPath;
                    if (File.Exists(path)) data = File.ReadAllBytes(path);
                }
            }
            catch (Exception)
            {
                data = new byte[0];
            }
        }

        public byte[] bytes => data;
    }
}
