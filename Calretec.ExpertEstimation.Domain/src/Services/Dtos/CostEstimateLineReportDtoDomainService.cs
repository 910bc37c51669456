/*
 * Builds report rows for cost estimate lines by pairing each input line with its calculation
 * result, looked up by line number, and copying line settings, calculated values and resource
 * details into a CostEstimateLineReportDto. MapCostEstimateLines is the entry point and calls
 * MapCostEstimateLine for each line. That method sorts the result into formula, summation or
 * define kinds and passes the kind to GetHighlight, which chooses the row's highlight color. It
 * also hands any resource usage to the injected resource usage service.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    /// <summary>
    /// Stateless apart from the injected resource usage service, so one instance can map any number
    /// of projects.
    /// </summary>
    public class CostEstimateLineReportDtoDomainService : DomainService, ICostEstimateLineReportDtoDomainService
    {
        /// <summary>
        /// Used only to turn a line result's ResourceUsage into report DTOs together with the
        /// caller's ResourceUsageCalculator.
        /// </summary>
        private readonly IResourceUsageReportDtoDomainService _resourceUsageReportDtoDomainService;

        [UsedImplicitly]
        public CostEstimateLineReportDtoDomainService(IResourceUsageReportDtoDomainService resourceUsageReportDtoDomainService)
        {
            //-----------------------------------------------------------
            // Constructor
            //-----------------------------------------------------------
            _resourceUsageReportDtoDomainService = resourceUsageReportDtoDomainService;
        }

        //===========================================================
        // ICostEstimateLineReportDtoDomainService methods
        //===========================================================

        public CostEstimateLineReportDto[] MapCostEstimateLines(
            System.Guid projectId, 
            IEnumerable<ICostEstimateLine> costEstimateLines,
            ICostEstimateCalculationResult costEstimateResult,
            ResourceUsageCalculator resourceUsageCalculator,
            IDictionary<System.Guid, IResource> resources,
            FormattingDto formattingSettings)
        {
            // SingleOrDefault throws if two results share a line number. It yields null when there
            // is no calculation result or no match, and the line is then mapped with no calculated
            // values. projectId is not read here.
            return costEstimateLines.Select(line => MapCostEstimateLine(
                line,
                costEstimateResult?
                    .LineResults.SingleOrDefault(result => result.LineNumber == line.LineNumber),
                resourceUsageCalculator,
                formattingSettings,
                resources)).ToArray();
        }

        //===========================================================
        // Private methods
        //===========================================================

        private CostEstimateLineReportDto MapCostEstimateLine(
            ICostEstimateLine costEstimateLine, 
            ICostEstimateLineCalculationResult costEstimateLineResult,
            ResourceUsageCalculator resourceUsageCalculator,
            FormattingDto formattingSettings,
            IDictionary<System.Guid, IResource> resources)
        {
            // Property patterns are false on null, so a line without a result gets none of the
            // three kinds. A formula line must be valid and be neither a define nor a summation
            // line, which keeps the three flags from overlapping.
            bool isValidFormulaLine = costEstimateLineResult is { IsValidFormula: true, IsDefineLine: false, IsSummationLine: false };
            bool isSummationLine = costEstimateLineResult is { IsSummationLine: true };
            bool isDefineLine = costEstimateLineResult is { IsDefineLine: true };

            // Every calculated value stays null when the line has no result, so unevaluated lines
            // show empty numeric cells rather than zeros.
            var resourceRate = costEstimateLineResult?.ResourceRate;
            var totalPrice = costEstimateLineResult?.Total;
            var quantity = costEstimateLineResult?.CalculatedQuantity;
            var production = costEstimateLineResult?.CalculatedProduction;
            var number = costEstimateLineResult?.CalculatedNumber;
            var resourceQuantity = costEstimateLineResult?.ResourceQuantity;
            // The usage service is called only when the result carries resource usage, and the
            // row's ResourceUsage is null otherwise.
            var resourceUsages = costEstimateLineResult?.ResourceUsage == null ? null : _resourceUsageReportDtoDomainService.Map(costEstimateLineResult.ResourceUsage, resourceUsageCalculator);
            // When these defines are null or empty, the row gets a new empty dictionary. Otherwise
            // each entry is copied into a ReferencedDefineDto under the same key.
            var referencedDefines = costEstimateLineResult?.ReferencedDefines;
            var hasResource = costEstimateLine.ResourceId.IsNotNullOrEmpty();
            IResource resource = null;
            // The resources dictionary is read only when the line names a resource. If the id is
            // not in the dictionary, resource stays null and hasValidResource is false, so the row
            // gets an empty name and description and a null unit.
            var hasValidResource = hasResource && resources.TryGetValue(costEstimateLine.ResourceId.Value, out resource);
            
            return new CostEstimateLineReportDto
            {
                Id = costEstimateLine.Id,
                LineNumber = costEstimateLine.LineNumber,
                Name = costEstimateLine.Description,
                Formula = costEstimateLine.Formula,
                IsExcluded = costEstimateLine.IsExcluded,
                IsBold = costEstimateLine.IsBold,
                IsItalics = costEstimateLine.IsItalics,
                IsUnderlined = costEstimateLine.IsUnderlined,
                Highlight = GetHighlight(costEstimateLine, isValidFormulaLine, isSummationLine, isDefineLine, formattingSettings),
                IsSummaryLine = isSummationLine,
                Quantity = quantity,
                Production = production,
                Number = number,
                ResourceQuantity = resourceQuantity,
                ResourceName = hasValidResource ? resource.Name : string.Empty,
                ResourceDescription = hasValidResource ? resource.Description : string.Empty,
                ResourceRate = resourceRate,
                ResourceUsage = resourceUsages,
                ResourceUnit = hasValidResource ? resource.Unit : null,
                Total = totalPrice,
                ReferencedDefines = referencedDefines.IsNullOrEmpty()
                    ? new()
                    : referencedDefines.ToDictionaryWithCapacity(k => k.Key, v => new ReferencedDefineDto(v.Value.Scope, v.Value.Name, v.Value.Description, v.Value.Reference, v.Value.Value)),
                Tags = costEstimateLine.Tags,
                MatrixIdentifier = costEstimateLine.MatrixItemIdentifier
            };
        }

        //===========================================================
        // Static methods
        //===========================================================

        /// <summary>
        /// Gets the readable highlight color for a cost estimate line. A use defined highlight for a cost estimate line overrides the default highlight for line type.
        /// </summary>
        /// <param name="line">Line.</param>
        /// <param name="isFormulaLine">if set to <c>true</c> [is formula line].</param>
        /// <param name="isSummationLine">if set to <c>true</c> [is summation line].</param>
        /// <param name="isDefineLine">if set to <c>true</c> [is define line].</param>
        /// <param name="formatting">Report formatting for the project. Can be null.</param>
        /// <returns>Null or color value.</returns>
        public static System.Windows.Media.Color? GetHighlight(
            ICostEstimateLine line, 
            bool isFormulaLine, 
            bool isSummationLine, 
            bool isDefineLine, 
            [CanBeNull] FormattingDto formatting)
        {
            // A color set on the line itself wins over every default, even when no formatting
            // settings are supplied.
            if (line.Highlight != null)
                return line.Highlight;

            // Without project formatting there are no type-based defaults, so the row has no
            // highlight.
            if (formatting == null)
                return default;

            // The checks run in a fixed order of formula, then summation, then define. For
            // example, a caller passing both isSummationLine and isDefineLine as true gets
            // CostEstimateSummationHighlight.
            if (isFormulaLine)
                return formatting.CostEstimateFormulaHighlight;

            if (isSummationLine)
                return formatting.CostEstimateSummationHighlight;

            if (isDefineLine)
                return formatting.CostEstimateDefineHighlight;

            // Plain lines, such as those with an invalid formula or no result, get no highlight.
            return default;
        }
    }
}
