/*
 * Sheet-wide state for a resource calculation sheet identified by TemplateId: variables, all line
 * results, collected messages, calendar totals and a BaseRate. Only LineFormulaExecutor is
 * settable, so the executor can be assigned after the context exists, while the other members are
 * only read through this interface.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface IResourceCalculationSheetCalculationContext : ICalculationContextBase
    {
        System.Guid TemplateId { get; }

        Variables Variables { get; }

        IResourceCalculationSheetLineFormulaExecutor LineFormulaExecutor { get; set; }

        string ParentCode { get; }

        IEnumerable<IResourceCalculationSheetLineCalculationResult> AllLines { get; }

        IList<ProjectMessage> ProjectMessages { get; }

        ITemplateCalendarCalculatedTotals CalendarTotals { get; }

        decimal BaseRate { get; }
    }
}
