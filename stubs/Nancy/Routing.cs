// Stand-in for Nancy 1.x: Nancy.Routing (Route, RouteDescription, RouteMetadata, the route cache
// and its provider) and the path matcher that picks a route for a request.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nancy.Routing
{
    public class RouteDescription
    {
        /// <summary>
        /// This constructor takes no condition, unlike Nancy's RouteDescription, which also carries
        /// a condition on the context that must hold for the route to be chosen.
        /// </summary>
        public RouteDescription(string name, string method, string path)
        {
            Name = name ?? string.Empty;
            Method = method;
            Path = path;
            Segments = RoutePath.Split(path);
            Metadata = new RouteMetadata(new Dictionary<Type, object>());
        }

        public string Name { get; }

        public string Method { get; }

        /// <summary>The full path, module path included, starting with '/'.</summary>
        public string Path { get; }

        public IEnumerable<string> Segments { get; }

        public string Description { get; set; }

        public RouteMetadata Metadata { get; set; }
    }

    public class RouteMetadata
    {
        public RouteMetadata(IDictionary<Type, object> metadata)
        {
            Raw = metadata;
        }

        public IDictionary<Type, object> Raw { get; }

        public bool Has<TMetadata>()
        {
            return Raw.ContainsKey(typeof(TMetadata));
        }

        public TMetadata Retrieve<TMetadata>()
        {
            return Raw.TryGetValue(typeof(TMetadata), out var value) ? (TMetadata)value : default(TMetadata);
        }
    }

    public class Route
    {
        public Route(RouteDescription description, Func<dynamic, dynamic> action)
        {
            Description = description;
            Action = action;
        }

        public RouteDescription Description { get; }

        public Func<dynamic, dynamic> Action { get; }

        /// <summary>
        /// The action runs synchronously here and takes no cancellation token, while Nancy's route
        /// action receives a cancellation token and Invoke returns a task.
        /// </summary>
        public dynamic Invoke(DynamicDictionary parameters)
        {
            return Action(parameters);
        }
    }

    /// <summary>Every module type with its routes, each with its index in the module's route
    /// list.</summary>
    public interface IRouteCache : IDictionary<Type, List<Tuple<int, RouteDescription>>>
    {
        bool IsEmpty();
    }

    public class RouteCache : Dictionary<Type, List<Tuple<int, RouteDescription>>>, IRouteCache
    {
        public bool IsEmpty()
        {
            return Values.All(v => v.Count == 0);
        }
    }

    public interface IRouteCacheProvider
    {
        IRouteCache GetCache();
    }

    public class DefaultRouteCacheProvider : IRouteCacheProvider
    {
        private readonly Func<IRouteCache> _cache;

        public DefaultRouteCacheProvider(Func<IRouteCache> cache)
        {
            _cache = cache;
        }

        public IRouteCache GetCache()
        {
            return _cache();
        }
    }

    /// <summary>
    /// Picks the route for a method and path. Segments compare without regard to case;
    /// "{name}" captures one segment, "{name?}" may be absent at the end, "{name:guid}" and
    /// "{name:int}" capture only values of that form. A literal segment outranks a capture;
    /// among routes that rank the same, the one declared last wins (as if its assignment
    /// replaced the earlier one). HEAD requests use GET routes.
    /// </summary>
    public class RouteResolver
    {
        private readonly List<Entry> _entries = new List<Entry>();

        public class Entry
        {
            public Type ModuleType;
            public int Index;
            public RouteDescription Description;
            public string[] Segments;
        }

        public class Match
        {
            public Entry Entry;
            public DynamicDictionary Parameters;
        }

        public void Add(Type moduleType, int index, RouteDescription description)
        {
            _entries.Add(new Entry { ModuleType = moduleType, Index = index, Description = description, Segments = RoutePath.Split(description.Path) });
        }

        /// <summary>Returns the match, or null; methodNotAllowed is set when only other methods
        /// have the path.</summary>
        public Match Resolve(string method, string path, out bool methodNotAllowed)
        {
            methodNotAllowed = false;
            var requestSegments = RoutePath.Split(path);
            var wanted = method == "HEAD" ? "GET" : method;

            Match best = null;
            var bestScore = -1;
            foreach (var entry in _entries)
            {
                var parameters = new DynamicDictionary();
                var score = Score(entry.Segments, requestSegments, parameters);
                if (score < 0)
                {
                    continue;
                }
                if (!string.Equals(entry.Description.Method, wanted, StringComparison.OrdinalIgnoreCase))
                {
                    methodNotAllowed = true;
                    continue;
                }
                if (score >= bestScore)
                {
                    bestScore = score;
                    best = new Match { Entry = entry, Parameters = parameters };
                }
            }

            if (best != null)
            {
                methodNotAllowed = false;
            }
            return best;
        }

        private static int Score(string[] pattern, string[] request, DynamicDictionary parameters)
        {
            var score = 0;
            var i = 0;
            for (; i < pattern.Length; i++)
            {
                var segment = pattern[i];
                var isCapture = segment.StartsWith("{") && segment.EndsWith("}");
                if (!isCapture)
                {
                    if (i >= request.Length || !string.Equals(segment, request[i], StringComparison.OrdinalIgnoreCase))
                    {
                        return -1;
                    }
                    score += 3;
                    continue;
                }

                var inner = segment.Substring(1, segment.Length - 2);
                var optional = inner.EndsWith("?");
                if (optional)
                {
                    inner = inner.Substring(0, inner.Length - 1);
                }
                string constraint = null;
                var colon = inner.IndexOf(':');
                if (colon >= 0)
                {
                    constraint = inner.Substring(colon + 1).ToLowerInvariant();
                    inner = inner.Substring(0, colon);
                }

                if (i >= request.Length)
                {
                    if (!optional)
                    {
                        return -1;
                    }
                    continue;
                }

                var value = request[i];
                if (constraint == "guid" && !Guid.TryParse(value, out _) ||
                    constraint == "int" && !int.TryParse(value, out _))
                {
                    return -1;
                }
                parameters[inner] = value;
                score += constraint != null ? 2 : 1;
            }

            return i == request.Length || (i > request.Length && pattern.Skip(request.Length).All(s => s.EndsWith("?}"))) ? score : -1;
        }
    }

    internal static class RoutePath
    {
        public static string Combine(string modulePath, string path)
        {
            var combined = "/" + (modulePath ?? string.Empty).Trim('/') + "/" + (path ?? string.Empty).Trim('/');
            while (combined.Contains("//"))
            {
                combined = combined.Replace("//", "/");
            }
            return combined.Length > 1 ? combined.TrimEnd('/') : combined;
        }

        public static string[] Split(string path)
        {
            return (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}

