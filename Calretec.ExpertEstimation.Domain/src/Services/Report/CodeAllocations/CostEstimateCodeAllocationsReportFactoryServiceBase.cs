/*
 * Builds the code-allocations report lines for one cost estimate. Execute loads the estimate
 * through the derived class and the project's resources through the repository, then maps every
 * estimate line to a report line and sorts the lines by LineNumber. Each report line combines the
 * line's own text and styling, its resource's name and unit, and a highlight colour worked out
 * from the matching calculation result. It also takes the first allocation summary the derived
 * class returns. Subclasses supply how the estimate is loaded and how allocations are summarised
 * against the code set's codes.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Exceptions;
    using Repositories;
    using ExpertEstimation.Dtos.Formatting;
    using ExpertEstimation.Dtos.Reports.CodeAllocations;
    using ExpertEstimation.Extensions;
    using ExpertEstimation.Interfaces;
    using ExpertEstimation.Interfaces.CodeSets;
    using Services.Dtos;
    using Services.Query;

    public abstract class CostEstimateCodeAllocationsReportFactoryServiceBase : DomainService
    {
        private readonly IResourceScheduleRepository _resourceRepository;

        protected CostEstimateCodeAllocationsReportFactoryServiceBase(IResourceScheduleRepository resourceRepository)
        {
            _resourceRepository = resourceRepository;
        }

        /// <summary>
        /// Returns the allocation summaries for one line. Only the first entry is used, and an
        /// empty list leaves the line's Allocation null.
        /// </summary>
        protected abstract List<CostEstimateAllocationsDto> SummariseAllocations(Guid costScheduleId,
            ICostEstimateLine costEstimateLine, IEnumerable<ICode> codes);

        protected abstract bool TryGetCostEstimate(Guid projectId, Guid costEstimateId, out ICostEstimate costEstimate);

        public IEnumerable<CostEstimateCodeAllocationsReportLineDto> Execute(Guid projectId, ICodeSet codeSet,
            Guid costScheduleId, Guid costEstimateId,
            ICostEstimateCalculationResult calculationResult, FormattingDto formatting)
        {
            
            // Both loads must succeed before any line is mapped. If either fails, an
            // ExpertEstimationException is thrown that names the id that could not be loaded.
            if (!TryGetCostEstimate(projectId, costEstimateId, out var costEstimate))
                throw new ExpertEstimationException($"Cannot load Cost Estimate ({costEstimateId})");

            if (!TryGetResources(projectId, out var resources))
                throw new ExpertEstimationException($"Cannot load Resources for project ({projectId})");

            // Aggregate only collects the mapped lines in estimate order. The result is then
            // sorted again by LineNumber and turned into an array.
            return costEstimate.Lines.Aggregate(new List<CostEstimateCodeAllocationsReportLineDto>(),
                (Func<List<CostEstimateCodeAllocationsReportLineDto>, ICostEstimateLine,
                    List<CostEstimateCodeAllocationsReportLineDto>>) ((collection, costEstimateLine) =>
                {

                    // A line with no ResourceId gets a null resource, which leaves Resource and
                    // Unit null in its report line.
                    var resource = costEstimateLine.ResourceId.HasValue
                        ? resources.GetValueOrDefault(costEstimateLine.ResourceId.Value)
                        : null;

                    collection.Add(ToDto(costScheduleId, costEstimateLine, calculationResult, resource,
                        codeSet.Items, formatting));

                    return collection;
                })).OrderBy(item => item.LineNumber).ToArray();
        }

        private CostEstimateCodeAllocationsReportLineDto ToDto(Guid costScheduleId,
            ICostEstimateLine costEstimateLine, ICostEstimateCalculationResult costEstimateResult,
            IUpdatableResource resource, IEnumerable<ICode> codes, FormattingDto formatting)
        {
            // These three flags and the formatting settings together decide the line's highlight
            // colour.
            GetLineFormatting(costEstimateLine, costEstimateResult, out var hasValidFormula, out var isSummationLine,
                out var isDefineFormula);

            var color = CostEstimateLineReportDtoDomainService.GetHighlight(costEstimateLine,
                hasValidFormula, isSummationLine, isDefineFormula, formatting);
            
            return new CostEstimateCodeAllocationsReportLineDto()
            {
                Allocation = SummariseAllocations(costScheduleId, costEstimateLine, codes).FirstOrDefault(),
                Description = costEstimateLine.Description,
                Formula = costEstimateLine.Formula,
                LineNumber = costEstimateLine.LineNumber,
                Quantity = costEstimateLine.EnteredQuantity,
                Resource = resource?.Name,
                Unit = resource?.Unit,
                IsExcluded = costEstimateLine.IsExcluded,
                IsBold = costEstimateLine.IsBold,
                IsItalics = costEstimateLine.IsItalics,
                IsUnderlined = costEstimateLine.IsUnderlined,
                Highlight = (SerializableColor)color
            };
        }

        protected bool TryGetResources(Guid projectId, out IDictionary<Guid, IUpdatableResource> resources)
        {
            resources = _resourceRepository.GetForRead(projectId)?.ItemsById;
            return resources != null;
        }

        private static void GetLineFormatting(ICostEstimateLine costEstimateLine,
            ICostEstimateCalculationResult costEstimateResult, out bool hasValidFormula,
            out bool isSummationLine, out bool isDefineFormula)
        {
            hasValidFormula = false;
            isSummationLine = false;
            isDefineFormula = false;
            
            // Finds the calculation result with the same LineNumber. A null calculation result, or
            // no match, leaves all three flags false. SingleOrDefault throws if two results share
            // a line number.
            var result = costEstimateResult?.LineResults.SingleOrDefault(lineResult => lineResult.LineNumber == costEstimateLine.LineNumber);
            if (result == null)
                return;
            
            // A valid formula counts only on ordinary lines. For example, a summation line with
            // IsValidFormula true gives hasValidFormula false and isSummationLine true.
            hasValidFormula = result.IsValidFormula && !result.IsDefineLine && !result.IsSummationLine;
            isSummationLine = result.IsSummationLine;
            isDefineFormula = result.IsDefineLine;
        }
        
    }
}
