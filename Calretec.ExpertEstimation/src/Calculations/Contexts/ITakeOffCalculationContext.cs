/*
 * Sheet-wide state for a take-off set: its name, variables, all line results and collected project
 * messages. LineFormulaExecutor is the only settable member; messages can be added through
 * AddProjectMessage or read from ProjectMessages.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface ITakeOffCalculationContext : ICalculationContextBase
    {
        System.Guid ContextId { get; }

        Variables Variables { get; }

        ITakeOffLineFormulaExecutor LineFormulaExecutor { get; set; }

        string TakeoffSetName { get; }

        IEnumerable<ITakeOffLineCalculationResult> AllLines { get; }

        IList<ProjectMessage> ProjectMessages { get; }
    }
}
