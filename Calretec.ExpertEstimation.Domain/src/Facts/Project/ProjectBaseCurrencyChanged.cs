/*
 * Reports a change of a project's base currency, carrying both the old and the new currency as
 * strings, so a listener sees both sides of the change at once.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectBaseCurrencyChanged : ProjectRelatedFact
    {
        public string OldBaseCurrency { get; private set; }
        public string NewBaseCurrency { get; private set; }

        public ProjectBaseCurrencyChanged(Guid projectId, string oldBaseCurrency, string newBaseCurrency) : base(projectId)
        {
            OldBaseCurrency = oldBaseCurrency;
            NewBaseCurrency = newBaseCurrency;
        }        
    }
}
