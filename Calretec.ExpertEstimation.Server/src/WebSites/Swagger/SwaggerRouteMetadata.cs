using System;
using Calretec.Nancy.Metadata.Swagger.Fluent;
using Nancy.Routing;

namespace Calretec.Nancy.Metadata.Swagger.Core
{
    /// <summary>
    /// The Swagger metadata attached to one route by a MetadataModule&lt;SwaggerRouteMetadata&gt;.
    /// </summary>
    public class SwaggerRouteMetadata
    {
        public SwaggerRouteMetadata(RouteDescription description)
        {
            Name = description.Name;
            Method = description.Method.ToLowerInvariant();
            Path = description.Path;
            Info = new SwaggerEndpointInfo(description.Name);
        }

        public string Name { get; }

        public string Method { get; }

        public string Path { get; }

        public SwaggerEndpointInfo Info { get; private set; }

        public SwaggerRouteMetadata With(Func<SwaggerEndpointInfo, SwaggerEndpointInfo> info)
        {
            Info = info(Info);
            return this;
        }
    }
}
