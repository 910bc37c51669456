using Calretec.ExpertEstimation.APIv2Models.Attributes;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.Nancy.Metadata.Swagger.Core;
using Calretec.Nancy.Metadata.Swagger.Fluent;
using Calretec.Nancy.Metadata.Swagger.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Metadata
{
    /// <summary>
    /// Builds the Swagger parameter list for an endpoint from a request model type by reflection.
    /// </summary>
    public static class SwaggerEndpointInfoExtensions
    {
        /// <summary>
        /// T must implement IRequestModel. The properties considered are those with a public
        /// setter; only the ones carrying RequestMetadataAttribute become parameters, and a model
        /// with none of them yields just the API key parameter.
        /// </summary>
        public static SwaggerEndpointInfo CreateRequestParameterMetaData<T>(this SwaggerEndpointInfo endpointInfo) where T : IRequestModel
        {
            // This is added first and for every endpoint, so the key always appears as a required
            // query parameter ahead of the model's own parameters.
            endpointInfo.WithRequestParameter("X-Api-Key", "string", null, true, "API Key required for all API Queries", "query");
            // CanWrite alone would also accept a private setter, so the setter is checked for
            // being public as well.
            var allWritableProperties = typeof(T).GetProperties().Where(p => p.CanWrite && p.GetSetMethod() != null && p.GetSetMethod().IsPublic);
            foreach (var prop in allWritableProperties)
            {
                var attribute = prop.GetCustomAttribute<RequestMetadataAttribute>();
                if (attribute != null)
                {
                    // Unwraps nullable types, so an int? property is documented as an integer and
                    // not as Nullable`1.
                    var propType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                    // The Swagger type and format are those the schema generator gives the type, so
                    // a property declared as int is emitted as "integer" in the "int32" format.
                    var schema = SwaggerSchemaGenerator.GetSchema(propType, new Dictionary<string, SwaggerSchema>());
                    var propName = schema.Type;
                    var format = schema.Format;
                    if (propType == typeof(Guid))
                    {
                        // A Guid is sent as text, so it is documented as a string in the uuid
                        // format.
                        propName = "string";
                        format = "uuid";
                    }
                    // Required, Description and Loc come straight from the attribute; Loc sets
                    // where the parameter goes, such as "query".
                    endpointInfo.WithRequestParameter(prop.Name, propName, format, attribute.Required, attribute.Description, attribute.Loc);
                }
            }
            return endpointInfo;
        }
    }
}
