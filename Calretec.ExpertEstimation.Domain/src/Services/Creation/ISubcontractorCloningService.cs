/*
 * Clones a subcontractor within a subcontractor comparison of a project, controlled by a
 * directClone flag.
 */
using System;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface ISubcontractorCloningService
    {
        CloneSubcontractorResponse CloneSubcontractor(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorToCloneId, bool directClone);
    }
}
