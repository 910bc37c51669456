/*
 * Context for evaluating one resource calculation sheet line. It combines Result and Actions with
 * variable and line-reference resolution and the resource sheet function context, links to the
 * sheet-wide ParentContext, and holds a settable nullable Total and referenced defines keyed by
 * string.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface IResourceCalculationSheetLineCalculationContext :
            ICalculationContext,
            IProvideContextForResourceCalculationSheetFunctions,
            ISupportVariablesContext,
            ISupportLineReferencingContext
    {
        IEnumerable<string> ReservedVariables { get; }
        IResourceCalculationSheetCalculationContext ParentContext { get; }
        decimal? Total { get; set; }
        int LineNumber { get; }
        Dictionary<string, IReferenceDefine> ReferencedDefines { get; }
    }
}
