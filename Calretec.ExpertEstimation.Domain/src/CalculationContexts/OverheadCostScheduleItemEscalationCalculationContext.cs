/*
 * Pairs an overhead line's calculation result with its escalation result so that escalation
 * formulas can be evaluated in the context of that line, with access to the parent escalation
 * context.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts;
public class OverheadCostScheduleItemEscalationCalculationContext : ICalculationContext, IProvideContextForOverheadCostScheduleEscalationFunctions
{
    /// <summary>
    /// Leaves every property null.
    /// </summary>
    protected internal OverheadCostScheduleItemEscalationCalculationContext()
    {
    }

    public OverheadCostScheduleItemEscalationCalculationContext(IEscalationCalculationContext parentContext, IOverheadCostScheduleItemCalculationResult overheadCostScheduleItemCalculationResult, EscalationScheduleItemResult currentLineEscalationResult)
    {
        ParentContext = parentContext;
        CurrentLineOverheadCalculationResult = overheadCostScheduleItemCalculationResult;
        CurrentLineEscalationResult = currentLineEscalationResult;
    }

    public IEscalationCalculationContext ParentContext { get; set; }
    public IOverheadCostScheduleItemCalculationResult CurrentLineOverheadCalculationResult { get; set; }
    public EscalationScheduleItemResult CurrentLineEscalationResult { get; protected set; }

    /// <summary>
    /// A plain stored value; unlike the overhead item context, setting it writes nothing to either
    /// line result.
    /// </summary>
    public decimal? Result { get; set; }

    /// <summary>
    /// Neither constructor sets this, so it is null until assigned.
    /// </summary>
    public IList<string> Actions { get; set; }
}
