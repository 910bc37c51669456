/*
 * Builds a cost estimate DTO of whichever subtype the caller chooses, taking the parent fields
 * from the arguments and the lines and mode from the estimate.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class CostEstimateExtensions
    {
        public static TDto ToDto<TDto>(this ICostEstimate @this,
            Guid parentId, string parentCode, decimal parentQuantity, decimal? parentDuration = null) where TDto : CostEstimateDto, new() =>
            new TDto
            {
                // ParentDuration stays null unless a duration is passed.
                ParentId = parentId,
                ParentCode = parentCode,
                ParentQuantity = parentQuantity,
                ParentDuration = parentDuration,
                Lines = @this.Lines.ToDtos().ToList(),
                Mode = @this.Mode
            };
    }
}
