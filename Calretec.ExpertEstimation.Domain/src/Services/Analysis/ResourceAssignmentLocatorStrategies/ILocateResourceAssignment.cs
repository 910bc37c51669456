/*
 * Declares a locator that returns an array of ResourceAssignmentResultDto for one project id.
 */
using Calretec.ExpertEstimation.Dtos.Resources;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ResourceAssignmentLocatorStrategies
{
    public interface ILocateResourceAssignment
    {
        ResourceAssignmentResultDto[] LocateResourceAssignments(Guid projectId);
    }
}
