/*
 * Wraps a take-off attribute in a metadata DTO whose constructor does the mapping.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class TakeOffAttributeDtoDomainService : DomainService, ITakeOffAttributeDtoDomainService
    {
        public TakeOffAttributeMetadataDto ToDto(ITakeOffAttribute takeOffAttribute)
        {
            return new TakeOffAttributeMetadataDto(takeOffAttribute);
        }
    }
}
