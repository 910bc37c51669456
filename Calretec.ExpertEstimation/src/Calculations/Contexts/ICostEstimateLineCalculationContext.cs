/*
 * Context for evaluating one cost estimate line. It combines ICalculationContext's Result and
 * Actions with variable resolution, line-reference resolution and the cost estimate function
 * context, and links back to the sheet-wide ParentContext. Total, CalculatedRate and
 * CalculatedQuantity are nullable and settable, so evaluation can store them on the line.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface ICostEstimateLineCalculationContext :
            ICalculationContext,
            IProvideContextForCostEstimateFunctions,
            ISupportVariablesContext,
            ISupportLineReferencingContext
    {
        IEnumerable<string> ReservedVariables { get; }
        ICostEstimateCalculationContext ParentContext { get; }
        decimal? Total { get; set; }
        int LineNumber { get; }
        Guid Id { get; }
        ResourceUsage ResourceUsage { get; }
        Dictionary<string, IReferenceDefine> ReferencedDefines { get; }
        decimal? CalculatedRate { get; set; }
        decimal? CalculatedQuantity { get; set; }
    }
}
