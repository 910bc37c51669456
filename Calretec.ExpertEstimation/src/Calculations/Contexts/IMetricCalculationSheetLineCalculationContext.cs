/*
 * Context for evaluating one metric calculation sheet line. Besides Result, Actions, variables and
 * line references, it can resolve a resource usage reference from a variable and a line number,
 * and it links to the sheet-wide ParentContext. It also carries its own ResourceUsageCache and
 * referenced defines keyed by string.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Calculations.Contexts.Modules;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface IMetricCalculationSheetLineCalculationContext :
                        ICalculationContext,
                        IProvideContextForMetricCalculationSheetFunctions,
                        ISupportVariablesContext,
                        ISupportLineReferencingContext,
                        ISupportResourceUsageReferenceVariablesContext
    {
        IEnumerable<string> ReservedVariables { get; }
        IMetricCalculationSheetCalculationContext ParentContext { get; }
        decimal? Total { get; set; }
        int LineNumber { get; }
        Guid Id { get; }
        Dictionary<string, IReferencedDefineCalculationModel> ReferencedDefines { get; }
        ResourceUsageCache ResourceUsageCache { get; }
    }

}
