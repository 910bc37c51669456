// Stand-in for SquishIt.Framework bundles (Base.BundleBase / IRenderable, CSS.CSSBundle,
// JavaScript.JavaScriptBundle). A bundle lists files: AddRemote files are always linked by their
// own URL (one tag each); local files (AddMinified) are joined, unchanged, into one output
// served by RenderCached and linked by one tag in release mode, or linked one tag per file in
// debug mode.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SquishIt.Framework.Base
{
    public interface IRenderable
    {
        /// <summary>The tags for the bundle cached under this name by AsCached.</summary>
        string RenderCachedAssetTag(string name);
    }

    public abstract class BundleBase<T> : IRenderable where T : BundleBase<T>
    {
        private readonly List<Asset> _assets = new List<Asset>();
        private bool _debug;

        protected class Asset
        {
            public string LocalPath;
            public string RemoteUrl;
            public bool IsRemote;
        }

        protected class Registration
        {
            public List<Asset> Assets;
            public bool Debug;
            public string RenderTo;
            public string Content;
            public string Hash;
        }

        /// <summary>Bundles of one kind (CSS or JavaScript) registered by name.</summary>
        protected abstract ConcurrentDictionary<string, Registration> CachedBundles { get; }

        protected abstract ConcurrentDictionary<string, Registration> NamedBundles { get; }

        protected abstract string Tag(string url);

        /// <summary>Links remotePath as it is; the file is never read or joined.</summary>
        public T AddRemote(string localPath, string remotePath)
        {
            _assets.Add(new Asset { LocalPath = localPath, RemoteUrl = remotePath, IsRemote = true });
            return (T)this;
        }

        /// <summary>Adds a local file that is already minified; it is joined as it is.</summary>
        public T AddMinified(string filePath)
        {
            _assets.Add(new Asset { LocalPath = filePath });
            return (T)this;
        }

        public T ForceRelease()
        {
            _debug = false;
            return (T)this;
        }

        public T ForceDebug()
        {
            _debug = true;
            return (T)this;
        }

        /// <summary>Registers the bundle under name for RenderCached/RenderCachedAssetTag;
        /// renderTo is the URL of the joined output ("#" is replaced by the content hash). Returns
        /// the tags.</summary>
        public string AsCached(string name, string renderTo)
        {
            var registration = Register(renderTo);
            CachedBundles[name] = registration;
            return RenderTags(registration);
        }

        /// <summary>Registers the bundle under name and returns its tags.</summary>
        public string AsNamed(string name, string renderTo)
        {
            var registration = Register(renderTo);
            NamedBundles[name] = registration;
            return RenderTags(registration);
        }

        /// <summary>The joined content of the local files of the bundle cached under name.</summary>
        public string RenderCached(string name)
        {
            return Find(CachedBundles, name).Content;
        }

        public string RenderCachedAssetTag(string name)
        {
            return RenderTags(Find(CachedBundles, name));
        }

        private static Registration Find(ConcurrentDictionary<string, Registration> bundles, string name)
        {
            if (name == null || !bundles.TryGetValue(name, out var registration))
            {
                throw new InvalidOperationException($"No bundle is registered under the name '{name}'.");
            }
            return registration;
        }

        private Registration Register(string renderTo)
        {
            var assets = _assets.ToList();
            var content = new StringBuilder();
            foreach (var asset in assets.Where(a => !a.IsRemote))
            {
                var file = Configuration.Instance.PathTranslator.ResolveAppRelativePathToFileSystem(asset.LocalPath);
                content.Append(File.ReadAllText(file)).Append('\n');
            }
            var text = content.ToString();
            return new Registration
            {
                Assets = assets,
                Debug = _debug,
                RenderTo = renderTo,
                Content = text,
                Hash = Configuration.Instance.Hash(text),
            };
        }

        private string RenderTags(Registration registration)
        {
            var tags = new List<string>();
            foreach (var asset in registration.Assets)
            {
                if (asset.IsRemote)
                {
                    tags.Add(Tag(asset.RemoteUrl));
                }
                else if (registration.Debug || string.IsNullOrEmpty(registration.RenderTo))
                {
                    tags.Add(Tag(OutputUrl(asset.LocalPath)));
                }
            }

            var hasLocal = registration.Assets.Any(a => !a.IsRemote);
            if (hasLocal && !registration.Debug && !string.IsNullOrEmpty(registration.RenderTo))
            {
                tags.Add(Tag(OutputUrl(registration.RenderTo, registration.Hash)));
            }
            return string.Join("\n", tags);
        }

        private static string OutputUrl(string path, string hash = null)
        {
            var url = path;
            if (url.StartsWith("~/"))
            {
                url = Configuration.Instance.DefaultOutputBaseHref.TrimEnd('/') + "/" + url.Substring(2);
            }
            if (hash == null)
            {
                return url;
            }
            if (Configuration.Instance.HashAsVirtualDirectory && url.Contains("#"))
            {
                return url.Replace("#", hash);
            }
            return url.Replace("#/", string.Empty).Replace("#", string.Empty) + (url.Contains("?") ? "&" : "?") + "r=" + hash;
        }
    }
}

namespace SquishIt.Framework.CSS
{
    public class CSSBundle : Base.BundleBase<CSSBundle>
    {
        private static readonly ConcurrentDictionary<string, Registration> Cached = new ConcurrentDictionary<string, Registration>();
        private static readonly ConcurrentDictionary<string, Registration> Named = new ConcurrentDictionary<string, Registration>();

        protected override ConcurrentDictionary<string, Registration> CachedBundles => Cached;

        protected override ConcurrentDictionary<string, Registration> NamedBundles => Named;

        protected override string Tag(string url)
        {
            return $"<link rel=\"stylesheet\" type=\"{Configuration.Instance.CssMimeType}\" href=\"{url}\" />";
        }
    }
}

namespace SquishIt.Framework.JavaScript
{
    public class JavaScriptBundle : Base.BundleBase<JavaScriptBundle>
    {
        private static readonly ConcurrentDictionary<string, Registration> Cached = new ConcurrentDictionary<string, Registration>();
        private static readonly ConcurrentDictionary<string, Registration> Named = new ConcurrentDictionary<string, Registration>();

        protected override ConcurrentDictionary<string, Registration> CachedBundles => Cached;

        protected override ConcurrentDictionary<string, Registration> NamedBundles => Named;

        protected override string Tag(string url)
        {
            return $"<script type=\"{Configuration.Instance.JavascriptMimeType}\" src=\"{url}\"></script>";
        }
    }
}
