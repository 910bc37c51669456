/*
 * Decides whether resources dragged from a resource schedule may be dropped onto a resource item.
 * It requires resource schedule clipboard data with at least one first-level resource, a Top or
 * Bottom drop position, and a source project different from the current one. While checking, it
 * fills the context's DropOperation label, SourceData description and FailReason, which describe
 * the drag whether or not it is allowed.
 */
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.DropValidation
{
    [DropValidation(dataFormat: typeof(ResourceScheduleClipboardModel))]
    public class DropValidationForResourceScheduleToResourceSchedule : DropValidationBase<ResourceItemViewModel>
    {
        public const string CopyResource = "Copy Resource";
        public const string SingleResourceSourceDataFormat = "Resource: {0} from Project {1}";
        public const string MultipleResourceSourceDataFormat = "{0} Resources from Project: {1}";
        public const string NotDifferentProjectFailReason = "Target project cannot be the same as the Source project";
        public const string NoSourceDataFailReason = "There are no Resources being dragged";
        public const string InvalidDropPositionFailReason = "Resources must be dropped onto the top of bottom of a line";

        public override bool DoValidation(IDragDropContextForModel<ResourceItemViewModel> context)
        {
            // If the data is not in this format at all, control falls to the incorrect-drop-data
            // failure at the end.
            if(context.Data.GetDataPresent(typeof(ResourceScheduleClipboardModel)))
            {
                var clipboardResources = context.Data.GetData(typeof(ResourceScheduleClipboardModel)) as ResourceScheduleClipboardModel;
                var dropPosition = context.DropPosition;

                // The operation label is set before any data checks, so it is present even when
                // validation later fails.
                if(dropPosition == DropPosition.Top || dropPosition == DropPosition.Bottom)
                {
                    context.DropOperation = CopyResource;
                }
                else
                {
                    context.DropOperation = DragDropCommonResources.DropNotPossibleDropOperation;
                }

                // The as cast yields null when the stored object is not a
                // ResourceScheduleClipboardModel, which is reported as missing drop data.
                if(clipboardResources == null)
                {
                    DragDropContextBase.SetNoDropDataFailure(context);
                    return false;
                }

                // An empty resource map fails with Unknown as the source description, since there
                // is nothing to name.
                if(clipboardResources.FirstLevelResourceNamesById.Count == 0)
                {
                    context.FailReason = NoSourceDataFailReason;
                    context.SourceData = DragDropCommonResources.Unknown;
                    return false;
                }

                // The count picks the description: three resources give the multiple-resource
                // format with 3 and the project name, while one resource uses its own name from
                // the map's first entry.
                var filterCount = clipboardResources.FirstLevelResourceNamesById.Count;
                context.SourceData = filterCount > 1
                    ? MultipleResourceSourceDataFormat.FormatWith(filterCount, clipboardResources.ProjectName)
                    : SingleResourceSourceDataFormat.FormatWith(clipboardResources.FirstLevelResourceNamesById.First().Value, clipboardResources.ProjectName);

                // A centre drop still gets its source description above but fails with the
                // position reason.
                if(context.DropPosition == DropPosition.Centre)
                {
                    context.FailReason = InvalidDropPositionFailReason;
                    return false;
                }

                // Dropping resources back into the project they came from is rejected.
                if(clipboardResources.ProjectId == context.CurrentProjectId)
                {
                    context.FailReason = NotDifferentProjectFailReason;
                    return false;
                }

                return true;
            }

            DragDropContextBase.SetIncorrectDropData(context);
            return false;
        }
    }
}
