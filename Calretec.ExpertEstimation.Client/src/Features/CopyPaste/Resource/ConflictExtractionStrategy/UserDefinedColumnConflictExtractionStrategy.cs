/*
 * Connects the shared user-defined column conflict handling to the resource paste pipeline and
 * reports order 8. It feeds the base class the pasted schedule's user-defined columns, the
 * resource-specific conflict context from the result, and Scope.Resource.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ConflictExtractionStrategy
{
    public sealed class UserDefinedColumnConflictExtractionStrategy :
        UserDefinedColumnConflictExtractionStrategyBase,
        IResourceConflictExtractor
    {
        public UserDefinedColumnConflictExtractionStrategy(
            IUserDefinedColumnQueryService userDefinedColumnsQueryService)
            : base(userDefinedColumnsQueryService) { }

        public override int ProcessOrder => 8;

        public void ProcessConflicts(
            ResourceScheduleClipboardModel clipboardModel,
            ResourceConflictResolutionDecisions results)
        {
            // There is no argument check here, so a null model, details object or result surfaces
            // as a NullReferenceException.
            ProcessConflicts(
                clipboardModel.ResourceScheduleDetails.UserDefinedColumns,
                results.ResourceUserDefinedColumnConflictContext,
                Scope.Resource);
        }
    }
}
