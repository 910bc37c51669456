using System;

namespace Calretec.ProductSelector.Core.Utils
{
    public static class DownloadFileUtils
    {
        public static bool IsRemoteFile(string url)
        {
            // Only https counts as remote; an http address is treated as local. Throws on a null
            // url.
            return url.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
