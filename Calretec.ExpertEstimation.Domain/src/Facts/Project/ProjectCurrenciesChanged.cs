/*
 * Describes a change to the project's currency list, holding the old and new currency sequences
 * side by side; they are kept as the references passed in, so a lazy query runs only when
 * enumerated.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectCurrenciesChanged : ProjectRelatedFact
    {
        public ProjectCurrenciesChanged(Guid projectId, IEnumerable<IProjectCurrency> oldCurrencies, IEnumerable<IProjectCurrency> newCurrencies) : base(projectId)
        {
            OldCurrencies = oldCurrencies;
            NewCurrencies = newCurrencies;
        }

        public IEnumerable<IProjectCurrency> OldCurrencies { get; private set; }
        public IEnumerable<IProjectCurrency> NewCurrencies { get; private set; }
    }
}
