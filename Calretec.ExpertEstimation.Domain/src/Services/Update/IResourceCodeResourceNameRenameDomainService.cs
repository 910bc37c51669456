/*
 * Declares updating the allocated resource name for one resource in a project.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IResourceCodeResourceNameRenameDomainService
    {
        void UpdateAllocatedResourceName(Guid projectId, Guid resourceId);
    }
}
