// Stand-in for SquishIt.Framework: Configuration (global bundle settings), IPathTranslator and
// the Bundle entry point.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using SquishIt.Framework.CSS;
using SquishIt.Framework.JavaScript;

namespace SquishIt.Framework
{
    public interface IPathTranslator
    {
        string ResolveAppRelativePathToFileSystem(string file);

        string ResolveFileSystemPathToAppRelative(string file);
    }

    /// <summary>Resolves "~/a/b.js" and "a/b.js" below the application's base folder.</summary>
    public class DefaultPathTranslator : IPathTranslator
    {
        public string ResolveAppRelativePathToFileSystem(string file)
        {
            var q = file.IndexOf('?');
            if (q >= 0)
            {
                file = file.Substring(0, q);
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.TrimStart('~').TrimStart('/', '\\'));
        }

        public string ResolveFileSystemPathToAppRelative(string file)
        {
            var root = new Uri(AppDomain.CurrentDomain.BaseDirectory);
            return root.MakeRelativeUri(new Uri(file, UriKind.RelativeOrAbsolute)).ToString();
        }
    }

    public class Configuration
    {
        public static Configuration Instance { get; } = new Configuration();

        public string JavascriptMimeType { get; set; } = "text/javascript";

        public string CssMimeType { get; set; } = "text/css";

        /// <summary>Put in front of output paths written as "~/...".</summary>
        public string DefaultOutputBaseHref { get; private set; } = "/";

        public IPathTranslator PathTranslator { get; private set; } = new DefaultPathTranslator();

        /// <summary>When true the hash replaces '#' in an output path (a folder per version);
        /// otherwise it is added as "?r=hash".</summary>
        public bool HashAsVirtualDirectory { get; private set; }

        private Func<HashAlgorithm> _hasher = MD5.Create;

        public Configuration UseHashAsVirtualDirectoryInvalidationStrategy()
        {
            HashAsVirtualDirectory = true;
            return this;
        }

        public Configuration UseDefaultOutputBaseHref(string baseHref)
        {
            DefaultOutputBaseHref = baseHref ?? "/";
            return this;
        }

        public Configuration UsePathTranslator(IPathTranslator translator)
        {
            PathTranslator = translator ?? new DefaultPathTranslator();
            return this;
        }

        public Configuration UseSHA1Hasher()
        {
            _hasher = SHA1.Create;
            return this;
        }

        /// <summary>Hex digest of the text's UTF-8 bytes with the chosen hasher.</summary>
        public string Hash(string content)
        {
            using (var hasher = _hasher())
            {
                var digest = hasher.ComputeHash(Encoding.UTF8.GetBytes(content ?? string.Empty));
                var sb = new StringBuilder(digest.Length * 2);
                foreach (var b in digest)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }

    public static class Bundle
    {
        public static CSSBundle Css()
        {
            return new CSSBundle();
        }

        public static JavaScriptBundle JavaScript()
        {
            return new JavaScriptBundle();
        }
    }
}
