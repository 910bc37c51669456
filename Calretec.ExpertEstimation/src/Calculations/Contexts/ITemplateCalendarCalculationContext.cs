/*
 * Read-only state for a template calendar calculation: calendar line results, classification
 * factors looked up by Guid, and a message source and message list. It does not extend
 * ICalculationContextBase, so it has no AddProjectMessage method.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface ITemplateCalendarCalculationContext
    {
        Guid ContextId { get; }

        string ParentCode { get; }

        Dictionary<Guid, decimal> ClassificationFactorLookups { get; }

        IEnumerable<ITemplateCalendarLineCalculationResult> AllLines { get; }

        ProjectMessageSource ProjectMessageSource { get; }

        IList<ProjectMessage> ProjectMessages { get; }
    }
}
