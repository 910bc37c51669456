/*
 * Context for one take-off line: Result and Actions plus variable and line-reference resolution, a
 * link to ParentContext, a settable nullable Total, its line number and its Guid.
 */
using System;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface ITakeOffLineCalculationContext : 
            ICalculationContext,
            IProvideContextForTakeOffFunctions,
            ISupportVariablesContext,
            ISupportLineReferencingContext
    {
        ITakeOffCalculationContext ParentContext { get; }
        decimal? Total { get; set; }
        int LineNumber { get; }
        Guid Id { get; }
    }
}
