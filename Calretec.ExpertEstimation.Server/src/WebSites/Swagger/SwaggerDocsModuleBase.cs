using System.Collections.Generic;
using System.Linq;
using Calretec.Nancy.Metadata.Swagger.Core;
using Calretec.Nancy.Metadata.Swagger.Model;
using Nancy;
using Nancy.Routing;
using Newtonsoft.Json;

namespace Calretec.Nancy.Metadata.Swagger.Modules
{
    /// <summary>
    /// Serves the Swagger 2.0 document of every route that carries SwaggerRouteMetadata, at
    /// docsLocation. Paths are given relative to apiBaseUrl, which becomes the document's basePath;
    /// host and schemes tell the UI where to send its try-it requests.
    /// </summary>
    public abstract class SwaggerDocsModuleBase : NancyModule
    {
        private readonly IRouteCacheProvider _routeCacheProvider;
        private readonly string _title;
        private readonly string _apiVersion;
        private readonly string _host;
        private readonly string _apiBaseUrl;
        private readonly string[] _schemes;

        protected SwaggerDocsModuleBase(IRouteCacheProvider routeCacheProvider, string docsLocation = "/api/docs", string title = "API Documentation",
            string apiVersion = "1.0", string host = null, string apiBaseUrl = "/", string[] schemes = null)
        {
            _routeCacheProvider = routeCacheProvider;
            _title = title;
            _apiVersion = apiVersion;
            _host = host;
            _apiBaseUrl = "/" + (apiBaseUrl ?? string.Empty).Trim('/');
            _schemes = schemes;

            Get[docsLocation] = _ => GetDocumentation();
        }

        /// <summary>
        /// The media types the documented operations produce.
        /// </summary>
        public string[] ContentTypes { get; set; } = { "application/json" };

        private Response GetDocumentation()
        {
            var json = JsonConvert.SerializeObject(GetSwaggerModel(), Formatting.Indented);
            return Response.AsText(json, "application/json");
        }

        protected virtual SwaggerRoot GetSwaggerModel()
        {
            var root = new SwaggerRoot
            {
                Info = new SwaggerInfo { Title = _title, Version = _apiVersion },
                Host = _host,
                BasePath = _apiBaseUrl,
                Schemes = _schemes,
                Produces = ContentTypes
            };

            var routes = _routeCacheProvider.GetCache().Values
                .SelectMany(r => r.Select(t => t.Item2))
                .Where(d => d.Metadata.Has<SwaggerRouteMetadata>());

            foreach (var description in routes)
            {
                var metadata = description.Metadata.Retrieve<SwaggerRouteMetadata>();
                var path = RelativePath(description.Path);
                if (!root.Paths.TryGetValue(path, out var operations))
                {
                    operations = new Dictionary<string, SwaggerOperation>();
                    root.Paths[path] = operations;
                }

                operations[metadata.Method] = CreateOperation(metadata, root.Definitions);
            }

            return root;
        }

        private SwaggerOperation CreateOperation(SwaggerRouteMetadata metadata, IDictionary<string, SwaggerSchema> definitions)
        {
            var info = metadata.Info;
            var operation = new SwaggerOperation
            {
                OperationId = string.IsNullOrEmpty(metadata.Name) ? null : metadata.Name,
                Summary = info.Summary,
                Description = info.Description,
                Tags = info.Tags,
                Produces = ContentTypes,
                Parameters = info.RequestParameters.ToList()
            };

            foreach (var response in info.ResponseModels)
            {
                operation.Responses[response.Key] = new SwaggerResponse
                {
                    Description = response.Value.Item2 ?? string.Empty,
                    Schema = response.Value.Item1 == null ? null : SwaggerSchemaGenerator.GetSchema(response.Value.Item1, definitions)
                };
            }

            return operation;
        }

        private string RelativePath(string path)
        {
            if (_apiBaseUrl.Length > 1 && path.StartsWith(_apiBaseUrl + "/", System.StringComparison.OrdinalIgnoreCase))
            {
                return path.Substring(_apiBaseUrl.Length);
            }

            return path;
        }
    }
}
