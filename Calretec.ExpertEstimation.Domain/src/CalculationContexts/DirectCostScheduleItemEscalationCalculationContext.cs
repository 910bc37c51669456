using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    /// <summary>
    /// Calculation context containing all required info to calculate a single cost schedule item.
    /// </summary>
    public class DirectCostScheduleItemEscalationCalculationContext : ICalculationContext, IProvideContextForDirectCostScheduleEscalationFunctions
    {
        /// <summary>
        /// A parameterless constructor with no set-up; ParentContext, results and Actions all stay
        /// null until assigned.
        /// </summary>
        protected internal DirectCostScheduleItemEscalationCalculationContext()
        { }

        /// <summary>
        /// Actions is not created here, so it is null unless a caller assigns a list.
        /// </summary>
        public DirectCostScheduleItemEscalationCalculationContext(
            IEscalationCalculationContext parentContext,
            IDirectCostScheduleItemCalculationResult directCostScheduleItemCalculationResult,
            EscalationScheduleItemResult currentLineEscalationResult)
        {
            ParentContext = parentContext;
            CurrentLineDirectCalculationResult = directCostScheduleItemCalculationResult;
            CurrentLineEscalationResult = currentLineEscalationResult;
        }

        /// <summary>
        /// Gets or sets the parent context / cost schedule context.
        /// </summary>
        public IEscalationCalculationContext ParentContext
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the Result of the calculation of the current cost schedule item
        /// </summary>
        public IDirectCostScheduleItemCalculationResult CurrentLineDirectCalculationResult
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the calculation result for escalation of the current cost schedule item.
        /// </summary>
        public EscalationScheduleItemResult CurrentLineEscalationResult
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the rounded calculation result for the current spread item in terms of the spread quantity field for calculation purposes.
        /// </summary>
        public decimal? Result
        {
            // Unlike the other contexts, Result is a plain value here and does not write through
            // to CurrentLineEscalationResult.
            get; set;
        }

        /// <summary>
        /// Gets the action descriptions for the actions performed during this calculation.
        /// </summary>
        public IList<string> Actions
        {
            get;
            set;
        }
    }
}
