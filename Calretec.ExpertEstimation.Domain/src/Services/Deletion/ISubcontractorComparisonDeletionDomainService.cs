/*
 * Declares removal of whole subcontractor comparisons, and of subcontractors within one
 * comparison, in a project. Both calls take read-only collections of ids.
 */
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface ISubcontractorComparisonDeletionDomainService
{
    RemoveComparisonsResponse RemoveComparisons(Guid projectId, IReadOnlyCollection<Guid> ids);
    RemoveSubcontractorsResponse RemoveSubcontractors(Guid projectId, Guid subcontractorComparisonId,
        IReadOnlyCollection<Guid> ids);
}
