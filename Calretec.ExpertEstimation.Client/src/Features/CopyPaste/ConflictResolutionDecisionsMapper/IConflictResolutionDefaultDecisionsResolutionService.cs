/*
 * Helper service contract that supplies the default conflict resolution decisions and takes no
 * input.
 */
using Calretec.ExpertEstimation.Client.HelperServices;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper
{
    public interface IConflictResolutionDefaultDecisionsResolutionService : IHelperService
    {
        DefaultConflictResolutionDecisions GetDefaultDecisions();
    }
}
