/*
 * Turns a cost estimate and its calculation result into an export model with one export line per
 * estimate line. MapCostEstimate indexes the line results by line number and resolves each line's
 * resource name from the context. It passes each line to MapCostEstimateLine, which copies text,
 * formatting and calculated values and then runs the caller's callback. Derived mappers supply
 * that callback to add fields of their own after the shared ones are set.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public abstract class CostEstimateMapper
    {
        /// <summary>
        /// If either the estimate or its result is null, the method returns early and the ref
        /// argument keeps whatever value the caller passed in.
        /// </summary>
        protected void MapCostEstimate(
            ExpertProjectExportContext context,
            ref CostEstimateExportModel costEstimateExportModel,
            ICostEstimate costEstimate,
            ICostEstimateCalculationResult result,
            Action<ExpertProjectExportContext, ICostEstimateLine, CostEstimateLineExportModel> mapCostEstimateLineCallback)
        {
            if (costEstimate == null || result == null)
            {
                return;
            }

            // The results are keyed by line number so each estimate line can find its calculated
            // values; ToDictionary throws if two results share a line number.
            var linesResultsByLineNumber = result
                .LineResults.ToDictionary(l => l.LineNumber);
            
            costEstimateExportModel = new CostEstimateExportModel
            {
                EstimateMode = costEstimate.Mode == CostEstimateCalculationMode.Quantity ? (byte)1 : (byte)2,

                Lines = costEstimate
                    .Lines
                    .Select(
                        l =>
                        {
                            // A line without a resource gets an empty name; an id missing from
                            // ResourceNamesById gets the dictionary default instead.
                            var resourceName = l.ResourceId.IsNullOrEmpty()
                                ? string.Empty
                                : context.ResourceNamesById.GetValueOrDefault(l.ResourceId.Value);

                            return MapCostEstimateLine(
                                l,
                                linesResultsByLineNumber.GetValueOrDefault(l.LineNumber),
                                mapCostEstimateLineCallback,
                                resourceName,
                                context);
                        })
                    .ToArray()
            };
        }
        
        private CostEstimateLineExportModel MapCostEstimateLine(
            ICostEstimateLine costEstimateLine,
            ICostEstimateLineCalculationResult result,
            Action<ExpertProjectExportContext, ICostEstimateLine, CostEstimateLineExportModel> mapCostEstimateLineCallback,
            string resourceName,
            ExpertProjectExportContext context)
        {
            var model = new CostEstimateLineExportModel
            {
                CELineNumber = costEstimateLine.LineNumber,
                CEDescription = costEstimateLine.Description,
                CEFormula = costEstimateLine.Formula,
                IsBold = costEstimateLine.IsBold,
                IsUnderlined = costEstimateLine.IsUnderlined,
                IsItalic = costEstimateLine.IsItalics,
                IsHighlighted = costEstimateLine.Highlight.HasValue,
                HighlightColour = costEstimateLine.Highlight.HasValue
                    ? $"{costEstimateLine.Highlight.Value.R}, {costEstimateLine.Highlight.Value.G}, {costEstimateLine.Highlight.Value.B}"
                    : string.Empty,
                IsExcluded = costEstimateLine.IsExcluded,
                LineResource = resourceName,
                LineQuantity = result.CalculatedQuantity,
                Number = result.CalculatedNumber,
                Production = result.CalculatedProduction
            };

            // The callback runs after every shared field is set, so it can read those fields or
            // overwrite them before the model is returned.
            mapCostEstimateLineCallback?.Invoke(context, costEstimateLine, model);
            
            return model;
        }
    }
}
