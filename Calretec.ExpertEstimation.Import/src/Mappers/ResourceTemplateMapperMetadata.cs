using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    /// <summary>
    /// The metadata class through which Autofac serves Meta&lt;IResourceTemplateMapper, ...&gt;:
    /// ResourceType is set from the "ResourceType" entry that AutofacModule registers.
    /// </summary>
    public class ResourceTemplateMapperMetadata : IResourceTemplateMapperMetadata
    {
        public ResourceType? ResourceType { get; set; }
    }
}
