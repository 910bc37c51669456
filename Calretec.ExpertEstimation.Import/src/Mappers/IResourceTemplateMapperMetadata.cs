/*
 * Metadata naming the resource type a template mapper handles; nullable, so a mapper may name
 * none.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IResourceTemplateMapperMetadata
    {
        ResourceType? ResourceType { get; }
    }
}
