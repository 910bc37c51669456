// Stand-in for Nancy 1.x: Nancy.Conventions (NancyConventions, StaticContentConventionBuilder)
// and Nancy.ViewEngines.ViewLocationContext: where static files and views are looked up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nancy.Responses;
using Nancy.ViewEngines;

namespace Nancy.Conventions
{
    public class NancyConventions
    {
        public NancyConventions()
        {
            StaticContentsConventions = new List<Func<NancyContext, string, Response>>
            {
                StaticContentConventionBuilder.AddDirectory("Content")
            };
            ViewLocationConventions = new List<Func<string, object, ViewLocationContext, string>>
            {
                (viewName, model, context) => "views/" + context.ModuleName.Replace("Module", string.Empty) + "/" + viewName,
                (viewName, model, context) => "views/" + viewName,
                (viewName, model, context) => viewName,
            };
        }

        /// <summary>Each takes the context and the root path and gives a file response, or null
        /// when the request is not for its folder. The first non-null one is served.</summary>
        public IList<Func<NancyContext, string, Response>> StaticContentsConventions { get; set; }

        /// <summary>Each gives a location (relative to the root path, extension optional) for a
        /// view name; they are tried in order until a file is found.</summary>
        public IList<Func<string, object, ViewLocationContext, string>> ViewLocationConventions { get; set; }
    }

    public static class StaticContentConventionBuilder
    {
        /// <summary>
        /// Serves files below contentPath (relative to the root path; defaults to requestedPath)
        /// for requests whose path starts with "/" + requestedPath. An empty requestedPath
        /// matches every path. Only GET and HEAD are served, never anything outside the folder.
        /// </summary>
        public static Func<NancyContext, string, Response> AddDirectory(string requestedPath, string contentPath = null, params string[] allowedExtensions)
        {
            var prefix = (requestedPath ?? string.Empty).Trim('/');
            var folder = (contentPath ?? requestedPath ?? string.Empty).Trim('/');

            return (context, root) =>
            {
                var method = context.Request.Method;
                if (method != "GET" && method != "HEAD")
                {
                    return null;
                }

                var path = context.Request.Path.TrimStart('/');
                string rest;
                if (prefix.Length == 0)
                {
                    rest = path;
                }
                else if (path.StartsWith(prefix + "/", StringComparison.OrdinalIgnoreCase))
                {
                    rest = path.Substring(prefix.Length + 1);
                }
                else
                {
                    return null;
                }

                if (rest.Length == 0)
                {
                    return null;
                }

                if (allowedExtensions != null && allowedExtensions.Length > 0 &&
                    !allowedExtensions.Any(e => rest.EndsWith("." + e.TrimStart('.'), StringComparison.OrdinalIgnoreCase)))
                {
                    return null;
                }

                var folderPath = Path.GetFullPath(Path.Combine(root, folder));
                var file = FileLookup.Find(folderPath, rest);
                if (file == null)
                {
                    return null;
                }

                return new GenericFileResponse(file, MimeTypes.GetMimeType(file), context);
            };
        }
    }

    /// <summary>Finds a file below a folder, first by exact name, then ignoring case (the
    /// application was written for a file system that ignores case).</summary>
    public static class FileLookup
    {
        public static string Find(string folder, string relativePath)
        {
            var parts = relativePath.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts.Any(p => p == ".." || p == "."))
            {
                return null;
            }

            var exact = Path.Combine(new[] { folder }.Concat(parts).ToArray());
            if (File.Exists(exact))
            {
                return exact;
            }

            var current = folder;
            for (var i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(current))
                {
                    return null;
                }
                var last = i == parts.Length - 1;
                var entries = last ? Directory.GetFiles(current) : Directory.GetDirectories(current);
                var found = entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
                if (found == null)
                {
                    return null;
                }
                current = found;
            }
            return current;
        }
    }
}

namespace Nancy.ViewEngines
{
    public class ViewLocationContext
    {
        public string ModulePath { get; set; }

        public string ModuleName { get; set; }

        public NancyContext Context { get; set; }
    }
}
