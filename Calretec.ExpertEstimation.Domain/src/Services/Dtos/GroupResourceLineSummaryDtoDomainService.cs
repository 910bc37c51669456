/*
 * Builds one summary DTO per line of a group resource's cost estimate and overlays that line's
 * calculated results where they exist. Any other resource or result type gives an empty array.
 * Results are first indexed by line id, so each line finds its result with a single lookup.
 */
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class GroupResourceLineSummaryDtoDomainService : DomainService, IGroupResourceLineSummaryDtoDomainService
    {
        public CostEstimateLineSummaryDto[] ToDtos(IResource resource, IResourceCalculationResult result)
        {
            // Both arguments must be group types. A mismatch in either one returns an empty array
            // rather than throwing.
            if (resource is not IGroupResource groupResource ||
                result is not IGroupResourceCalculationResult groupResourceCalculationResult)
            {
                return [];
            }

            // The null-forgiving operators skip any check, so a missing calculation result or
            // missing line results throws a NullReferenceException here.
            var resultsByLineId = groupResourceCalculationResult.CostEstimateCalculationResult!.LineResults!.ToDictionaryWithCapacity(k => k.Id);

            return groupResource.CostEstimate!.Lines.Select
            (
                line =>
                {
                    // A line with no result gets null. Its Quantity then falls back to the entered
                    // quantity, and ResourceQuantity and ReferencedLineResourceUsage stay null.
                    var lineResult =
                    resultsByLineId.GetValueOrDefault(line.Id);

                    return new CostEstimateLineSummaryDto()
                    {
                        Id = line.Id,
                        LineNumber = line.LineNumber,
                        ResourceId = line.ResourceId,
                        MatrixItemIdentifier = line.MatrixItemIdentifier,
                        Quantity = lineResult != null ? lineResult.CalculatedQuantity : line.EnteredQuantity,
                        Number = line.EnteredNumber,
                        Production = line.EnteredProduction,
                        ResourceQuantity = lineResult?.ResourceQuantity,
                        Formula = line.Formula,
                        Description = line.Description,
                        ReferencedLineResourceUsage = lineResult?.ReferencedLineResourceUsage.ToDictionaryWithCapacity(k => k.Key, v => v.Value.ToDto()),
                        IsExcluded = line.IsExcluded
                    };
                }

            ).ToArray();
        }
    }
}
