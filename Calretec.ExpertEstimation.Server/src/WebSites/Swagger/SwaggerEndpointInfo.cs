using System;
using System.Collections.Generic;
using Calretec.Nancy.Metadata.Swagger.Model;

namespace Calretec.Nancy.Metadata.Swagger.Fluent
{
    /// <summary>
    /// What a metadata module says about one route: summary, description and tags, the query/path
    /// parameters, and the model type returned per status code. Each With* call adds to this
    /// instance and returns it, so calls chain.
    /// </summary>
    public class SwaggerEndpointInfo
    {
        public SwaggerEndpointInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Summary { get; private set; }

        public string Description { get; private set; }

        public string[] Tags { get; private set; }

        public IList<SwaggerParameter> RequestParameters { get; } = new List<SwaggerParameter>();

        /// <summary>
        /// Status code to (model type, description).
        /// </summary>
        public IDictionary<string, Tuple<Type, string>> ResponseModels { get; } = new Dictionary<string, Tuple<Type, string>>();

        public SwaggerEndpointInfo WithSummary(string summary)
        {
            Summary = summary;
            return this;
        }

        public SwaggerEndpointInfo WithDescription(string description, params string[] tags)
        {
            Description = description;
            Tags = tags;
            return this;
        }

        public SwaggerEndpointInfo WithResponseModel(string statusCode, Type modelType, string description = null)
        {
            ResponseModels[statusCode] = Tuple.Create(modelType, description);
            return this;
        }

        /// <summary>
        /// loc is where the parameter goes: "query", "path" or "header" (any case).
        /// </summary>
        public SwaggerEndpointInfo WithRequestParameter(string name, string type = "string", string format = null, bool required = true, string description = null, string loc = "path")
        {
            RequestParameters.Add(new SwaggerParameter
            {
                Name = name,
                Type = type,
                Format = format,
                Required = required,
                Description = description,
                In = string.IsNullOrEmpty(loc) ? "query" : loc.ToLowerInvariant()
            });
            return this;
        }
    }

    public static class SwaggerEndpointInfoExtensions
    {
        /// <summary>
        /// The model schemas come from SwaggerSchemaGenerator in this library, which needs no
        /// licence key, so there is nothing to set; the bootstrapper's call is kept unchanged.
        /// </summary>
        public static void SetJsonSchemaLicense()
        {
        }
    }
}
