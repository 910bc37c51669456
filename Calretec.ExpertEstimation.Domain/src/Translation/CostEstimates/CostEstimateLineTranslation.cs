using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.ReInsert;
using Color = System.Windows.Media.Color;

namespace Calretec.ExpertEstimation.Domain.Translation.CostEstimates
{
    public static class CostEstimateLineTranslation
    {
        /// <summary>
        /// Builds a read-only summary of a line. Quantity takes the calculated quantity when
        /// lineResult exists and its CalculatedQuantity is non-null, and otherwise falls back to
        /// the entered quantity. For example, if lineResult is null, Quantity is EnteredQuantity,
        /// and ResourceQuantity and ReferencedLineResourceUsage are null. Number and Production
        /// always stay the entered values. Referenced resource usage keeps its keys, and each value
        /// is converted through ResourceUsageTranslation.ToDto.
        /// </summary>
        public static CostEstimateLineSummaryDto ToSummaryDto(ICostEstimateLine costEstimateLine, ICostEstimateLineCalculationResult lineResult)
        {
            return new CostEstimateLineSummaryDto
            {
                Id = costEstimateLine.Id,
                ResourceId = costEstimateLine.ResourceId,
                LineNumber = costEstimateLine.LineNumber,
                MatrixItemIdentifier = costEstimateLine.MatrixItemIdentifier,
                Quantity = lineResult?.CalculatedQuantity ?? costEstimateLine.EnteredQuantity,
                Number = costEstimateLine.EnteredNumber,
                Production = costEstimateLine.EnteredProduction,
                ResourceQuantity = lineResult?.ResourceQuantity,
                Formula = costEstimateLine.Formula,
                Description = costEstimateLine.Description,
                ReferencedLineResourceUsage = lineResult?.ReferencedLineResourceUsage
                    .ToDictionaryWithCapacity(
                        k => k.Key,
                        v => ResourceUsageTranslation.ToDto(v.Value)),
                IsExcluded = costEstimateLine.IsExcluded
            };
        }

        /// <summary>
        /// Same mapping as the entity overload, but reads the domain model and its calculation
        /// result. Keep the two in step when a summary field is added.
        /// </summary>
        public static CostEstimateLineSummaryDto ToSummaryDto(
            ICostEstimateLineDomainModel costEstimateLine, 
            ICostEstimateLineCalculationResultDomainModel lineResult)
        {
            return new CostEstimateLineSummaryDto
            {
                Id = costEstimateLine.Id,
                ResourceId = costEstimateLine.ResourceId,
                LineNumber = costEstimateLine.LineNumber,
                MatrixItemIdentifier = costEstimateLine.MatrixItemIdentifier,
                Quantity = lineResult?.CalculatedQuantity ?? costEstimateLine.EnteredQuantity,
                Number = costEstimateLine.EnteredNumber,
                Production = costEstimateLine.EnteredProduction,
                ResourceQuantity = lineResult?.ResourceQuantity,
                Formula = costEstimateLine.Formula,
                Description = costEstimateLine.Description,
                ReferencedLineResourceUsage = lineResult?.ReferencedLineResourceUsage.ToDictionaryWithCapacity(
                    k => k.Key,
                    v => ResourceUsageTranslation.ToDto(v.Value)),
                IsExcluded = costEstimateLine.IsExcluded
            };
        }

        /// <summary>
        /// Maps the editable state of the line, with no calculation applied: entered quantity,
        /// production and number, plus the formatting flags, highlight and tags. The line's
        /// Description is written to the DTO's Name.
        /// </summary>
        public static CostEstimateLineDto ToDto(ICostEstimateLine costEstimateLine)
        {
            return new CostEstimateLineDto()
            {
                Id = costEstimateLine.Id,
                LineNumber = costEstimateLine.LineNumber,
                Name = costEstimateLine.Description,
                Formula = costEstimateLine.Formula,
                IsExcluded = costEstimateLine.IsExcluded,
                Quantity = costEstimateLine.EnteredQuantity,
                Production = costEstimateLine.EnteredProduction,
                Number = costEstimateLine.EnteredNumber,
                ResourceId = costEstimateLine.ResourceId,
                MatrixItemIdentifier = costEstimateLine.MatrixItemIdentifier,
                Highlight = costEstimateLine.Highlight,
                IsBold = costEstimateLine.IsBold,
                IsUnderlined = costEstimateLine.IsUnderlined,
                IsItalics = costEstimateLine.IsItalics,
                Tags = costEstimateLine.Tags
            };
        }

        /// <summary>
        /// Domain-model counterpart of the entity ToDto, with the same field mapping, including
        /// Description going to Name.
        /// </summary>
        public static CostEstimateLineDto ToDto(ICostEstimateLineDomainModel costEstimateLine)
        {
            return new CostEstimateLineDto()
            {
                Id = costEstimateLine.Id,
                LineNumber = costEstimateLine.LineNumber,
                Name = costEstimateLine.Description,
                Formula = costEstimateLine.Formula,
                IsExcluded = costEstimateLine.IsExcluded,
                Quantity = costEstimateLine.EnteredQuantity,
                Production = costEstimateLine.EnteredProduction,
                Number = costEstimateLine.EnteredNumber,
                ResourceId = costEstimateLine.ResourceId,
                MatrixItemIdentifier = costEstimateLine.MatrixItemIdentifier,
                Highlight = costEstimateLine.Highlight,
                IsBold = costEstimateLine.IsBold,
                IsUnderlined = costEstimateLine.IsUnderlined,
                IsItalics = costEstimateLine.IsItalics,
                Tags = costEstimateLine.Tags
            };
        }

        /// <summary>
        /// Captures the line's entered values, formatting and tags for later reinsertion, passed by
        /// position. IsEligibleForProrata is not among the arguments.
        /// </summary>
        public static CostEstimateLineReInsertModel ToReinsertModel(ICostEstimateLine costEstimateLine)
        {
            return new(
                costEstimateLine.Id,
                costEstimateLine.LineNumber,
                costEstimateLine.Description,
                costEstimateLine.Formula,
                costEstimateLine.EnteredQuantity,
                costEstimateLine.EnteredProduction,
                costEstimateLine.EnteredNumber,
                costEstimateLine.ResourceId,
                costEstimateLine.IsExcluded,
                costEstimateLine.MatrixItemIdentifier,
                costEstimateLine.Highlight,
                costEstimateLine.IsBold,
                costEstimateLine.IsUnderlined,
                costEstimateLine.IsItalics,
                costEstimateLine.Tags);
        }

        /// <summary>
        /// Rebuilds an entity from a reinsert model. The CostEstimateLine constructor takes
        /// quantity, production and number before the resource id, the matrix item and the formula.
        /// That order differs from the reinsert model's own, so each argument is placed by the
        /// entity's signature.
        /// </summary>
        public static ICostEstimateLine FromReinsertModel(CostEstimateLineReInsertModel lineModel)
        {
            return new CostEstimateLine(lineModel.Id,
                lineModel.LineNumber,
                lineModel.Description,
                lineModel.Quantity,
                lineModel.Production,
                lineModel.Number,
                lineModel.ResourceId,
                lineModel.MatrixItemIdentifier,
                lineModel.Formula,
                lineModel.IsExcluded,
                lineModel.Highlight,
                lineModel.IsBold,
                lineModel.IsUnderlined,
                lineModel.IsItalics,
                lineModel.Tags);
        }

        /// <summary>
        /// The only conversion here that carries IsEligibleForProrata. Italics is passed before
        /// underlined, the reverse of the reinsert model call, because the arguments follow this
        /// constructor's own position order.
        /// </summary>
        public static CostEstimateLineDomainModel ToDomainModel(ICostEstimateLine costEstimateLine)
        {
            return new(
                costEstimateLine.Id,
                costEstimateLine.LineNumber,
                costEstimateLine.Description,
                costEstimateLine.Formula,
                costEstimateLine.EnteredQuantity,
                costEstimateLine.EnteredProduction,
                costEstimateLine.EnteredNumber,
                costEstimateLine.ResourceId,
                costEstimateLine.IsExcluded,
                costEstimateLine.IsEligibleForProrata,
                costEstimateLine.MatrixItemIdentifier,
                costEstimateLine.Highlight,
                costEstimateLine.IsBold,
                costEstimateLine.IsItalics,
                costEstimateLine.IsUnderlined,
                costEstimateLine.Tags);
        }

        /// <summary>
        /// Builds the entity from a domain model, in the same argument order as FromReinsertModel.
        /// No prorata flag is passed, so the domain model's IsEligibleForProrata does not reach the
        /// entity through this call.
        /// </summary>
        public static ICostEstimateLine ToEntity(ICostEstimateLineDomainModel costEstimateLine)
        {
            return new CostEstimateLine(
                costEstimateLine.Id,
                costEstimateLine.LineNumber,
                costEstimateLine.Description,
                costEstimateLine.EnteredQuantity,
                costEstimateLine.EnteredProduction,
                costEstimateLine.EnteredNumber,
                costEstimateLine.ResourceId,
                costEstimateLine.MatrixItemIdentifier,
                costEstimateLine.Formula,
                costEstimateLine.IsExcluded,
                costEstimateLine.Highlight,
                costEstimateLine.IsBold,
                costEstimateLine.IsUnderlined,
                costEstimateLine.IsItalics,
                costEstimateLine.Tags);
        }
    }
}
