/*
 * Maps a code set to its DTO, copying only the id, name and description.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Dtos.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class CodeSetExtensions
    {
        public static CodeSetDto ToDto(this CodeSet @this)
        {
            return new CodeSetDto
            {
                Id = @this.Id,
                Name = @this.Name,
                Description = @this.Description
            };
        }
    }
}
