// Stand-in for Nancy 1.x: Nancy.Metadata.Modules (MetadataModule<T>, which describes the routes
// of the module of the matching name, e.g. ProjectsMetadataModule for ProjectsModule).
using System;
using System.Collections.Generic;
using Nancy.Routing;

namespace Nancy.Metadata.Modules
{
    public interface IMetadataModule
    {
        Type MetadataType { get; }

        /// <summary>The metadata for a route, or null when the module describes no such route.</summary>
        object GetMetadata(RouteDescription description);
    }

    public abstract class MetadataModule<TMetadata> : IMetadataModule where TMetadata : class
    {
        private readonly Dictionary<string, Func<RouteDescription, TMetadata>> _byName =
            new Dictionary<string, Func<RouteDescription, TMetadata>>(StringComparer.Ordinal);

        private readonly Dictionary<string, Func<RouteDescription, TMetadata>> _byMethodAndPath =
            new Dictionary<string, Func<RouteDescription, TMetadata>>(StringComparer.OrdinalIgnoreCase);

        protected MetadataModule()
        {
            Describe = new RouteMetadataBuilder(this);
        }

        public Type MetadataType => typeof(TMetadata);

        /// <summary>Describe[routeName] = description => metadata; or Describe[method, path].</summary>
        public RouteMetadataBuilder Describe { get; }

        public object GetMetadata(RouteDescription description)
        {
            if (!string.IsNullOrEmpty(description.Name) && _byName.TryGetValue(description.Name, out var byName))
            {
                return byName(description);
            }
            if (_byMethodAndPath.TryGetValue(description.Method + " " + description.Path, out var byPath))
            {
                return byPath(description);
            }
            return null;
        }

        public class RouteMetadataBuilder
        {
            private readonly MetadataModule<TMetadata> _module;

            public RouteMetadataBuilder(MetadataModule<TMetadata> module)
            {
                _module = module;
            }

            public Func<RouteDescription, TMetadata> this[string name]
            {
                set { _module._byName[name] = value; }
            }

            public Func<RouteDescription, TMetadata> this[string method, string path]
            {
                set { _module._byMethodAndPath[method.ToUpperInvariant() + " " + RoutePath.Combine(string.Empty, path)] = value; }
            }
        }
    }
}
