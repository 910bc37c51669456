/*
 * Declares a factory that builds, for one project id, a dictionary mapping Guid keys to
 * IResourceCalculationResult values.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    public interface IResourceResultLookupFactory
    {
        IDictionary<Guid, IResourceCalculationResult> Create(Guid projectId);
    }
}
