/*
 * Passes the resource requests built so far, the clipboard's user-defined columns and the resource
 * user-defined-column conflict context to the shared base processing, using the resource scope.
 * Any decisions object that is not ResourceConflictResolutionDecisions is rejected with an
 * ExpertEstimationException.
 */
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.ConflictContexts;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.PasteDataProcessors;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ProcessDataStrategy;

public sealed class UserDefinedColumnPasteData : UserDefinedColumnPasteDataBase, IProcessResourcePasteData
{
    public UserDefinedColumnPasteData(IProjectCommandService projectCommandService)
        : base(projectCommandService)
    {

    }
    /// <summary>
    /// Order value 7, higher than the 2 used by TemplatesPasteData.
    /// </summary>
    public override int ProcessOrder => 7;

    public void Process(ResourceConflictResults results, ResourceScheduleClipboardModel resourceSchedule, ConflictResolutionDecisions decisions)
    {
        // A null decisions also fails this pattern test, so it raises this exception rather than
        // ArgumentNullException.
        if (!(decisions is ResourceConflictResolutionDecisions decisions1))
        {
            throw new ExpertEstimationException("Unknown resolution decision type processing user defined column paste data");
        }

        // A deferred projection, so it reads results.Resources only when it is enumerated.
        var resourceRequests = results.Resources.Select(resource => resource.Resource);
        var resourceUserDefinedColumns = resourceSchedule.ResourceScheduleDetails.UserDefinedColumns;
        var context = decisions1.ResourceUserDefinedColumnConflictContext;

        ProcessInternal(resourceRequests, resourceUserDefinedColumns, context, UserDefinedColumnPasteDataBase.Scope.Resource);
    }
}
