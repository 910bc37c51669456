/*
 * An empty metadata module that sets SwaggerRouteMetadata as the metadata type Nancy's metadata
 * lookup works with.
 */
using Nancy.Metadata.Modules;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Metadata
{
    public sealed class AggregateMetadataModule : MetadataModule<Calretec.Nancy.Metadata.Swagger.Core.SwaggerRouteMetadata>
    {
    }
}
