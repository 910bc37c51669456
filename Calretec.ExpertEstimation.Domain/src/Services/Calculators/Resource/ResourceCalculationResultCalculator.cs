using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    /// <summary>
    /// Prices a base resource through its resource calculation template: the template's sheet is
    /// calculated with the resource's base rate, and the sheet total is the result. A resource
    /// without a (known) template has no result, so its base rate is used as it is.
    /// </summary>
    public class ResourceCalculationResultCalculator : IResourceCalculationResultCalculator
    {
        private readonly IResourceCalculationSheetCalculator _sheetCalculator;
        private readonly IResourceCalculationSheetLineFormulaExecutor _sheetLineFormulaExecutor;

        public ResourceCalculationResultCalculator(IResourceCalculationSheetCalculator sheetCalculator,
            IResourceCalculationSheetLineFormulaExecutor sheetLineFormulaExecutor)
        {
            _sheetCalculator = sheetCalculator;
            _sheetLineFormulaExecutor = sheetLineFormulaExecutor;
        }

        public decimal? Calculate(IResourceCalculationResultCalculatorContext context, IBaseResource baseResource)
        {
            return Calculate(context, baseResource.ResourceTemplateId, baseResource.BaseRate);
        }

        public decimal? Calculate(IResourceCalculationResultCalculatorContext context, Guid? resourceTemplateId, decimal escalatedBaseRate)
        {
            if (!resourceTemplateId.HasValue ||
                !context.ResourceCalculationTemplatesById.TryGetValue(resourceTemplateId.Value, out var template))
            {
                return null;
            }

            context.ResourceCalendarCalculationResults.TryGetValue(template.Id, out var calendarTotals);

            var result = new ResourceCalculationSheetCalculationResult { TemplateId = template.Id };
            var sheetContext = new ResourceCalculationSheetCalculationContext(
                template.Id,
                GetVariables(context.ProjectVariables, template.CalculationSheet.ManagedDefines),
                template.Name,
                calendarTotals,
                result.LineResults,
                _sheetLineFormulaExecutor,
                context.ResourceResultProjectMessages,
                escalatedBaseRate);

            _sheetCalculator.Calculate(sheetContext, template.CalculationSheet, result);

            return result.Total;
        }

        /// <summary>
        /// The sheet's own defines are added to the project variables as managed variables, as the
        /// template calculation does.
        /// </summary>
        private static Variables GetVariables(Variables projectVariables, IManagedDefines managedDefines)
        {
            var sheetDefines = new GlobalVariables();
            foreach (var managedDefine in managedDefines?.Defines ?? new List<IManagedDefine>())
            {
                sheetDefines.SetValue(managedDefine.Name, managedDefine.Value, managedDefine.Description, managedDefine.Reference);
            }

            return new Variables(projectVariables?.GlobalVariables ?? new GlobalVariables(), projectVariables?.MatrixVariables,
                projectVariables?.MatrixAttributes, projectVariables?.TakeOffVariables, projectVariables?.QuestionVariables, sheetDefines);
        }
    }
}
