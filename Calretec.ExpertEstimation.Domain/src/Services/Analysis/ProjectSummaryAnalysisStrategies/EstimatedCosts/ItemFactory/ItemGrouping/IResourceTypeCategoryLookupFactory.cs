/*
 * Declares a factory that returns a concrete Dictionary from Guid to FolderDto for the given
 * project id.
 */
using Calretec.ExpertEstimation.Dtos.Resources;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    public interface IResourceTypeCategoryLookupFactory
    {
        Dictionary<Guid, FolderDto> Create(Guid projectId);
    }
}
