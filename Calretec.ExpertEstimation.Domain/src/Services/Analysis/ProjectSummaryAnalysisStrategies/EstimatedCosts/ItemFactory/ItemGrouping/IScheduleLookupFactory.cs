/*
 * Declares a factory that builds a Guid-keyed dictionary of ItemInformation for one project id.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    public interface IScheduleLookupFactory
    {
        Dictionary<Guid, ItemInformation> Create(Guid projectId);
    }
}
