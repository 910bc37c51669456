/*
 * Checks whether a drag of resource schedule data can be dropped onto a conversation message. It
 * sets the drop operation, a fail reason and the text describing the dragged data on the context.
 * The drop is accepted only when exactly one first-level resource is being dragged.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.UserManagement.Conversation.DropValidation
{
    [DropValidation(typeof(ResourceScheduleClipboardModel))]
    public class DropValidationForResourceScheduleToConversation : DropValidationBase<ConversationMessageViewModel>
    {
        public const string SingleResourceFormat = "Resource: {0}";

        public const string NoSourceDataFailReason = "There are no Resources being dragged";

        public override bool DoValidation(IDragDropContextForModel<ConversationMessageViewModel> context)
        {
            var dataPresent = context.Data.GetDataPresent(typeof(ResourceScheduleClipboardModel));

            if (!dataPresent)
            {
                DragDropContextBase.SetIncorrectDropData(context);

                return false;
            }

            var scheduleClipboardModel = context.Data.GetData(typeof(ResourceScheduleClipboardModel)) as ResourceScheduleClipboardModel;

            // Set before the null check, so a failed drop still reports the send-resource
            // operation.
            context.DropOperation = DragDropCommonResources.SendResourceDropOperation;

            if (scheduleClipboardModel == null)
            {
                DragDropContextBase.SetNoDropDataFailure(context);

                return false;
            }

            var selectedResourceCount = scheduleClipboardModel.FirstLevelResourceNamesById.Count;

            // Taken before the count checks. With one entry it is that entry's name; otherwise it
            // is empty and never used.
            var sourceDataText = selectedResourceCount == 1 
                ? scheduleClipboardModel.FirstLevelResourceNamesById.Values.First() 
                : string.Empty;

            if (selectedResourceCount == 0)
            {
                context.FailReason = NoSourceDataFailReason;
                context.SourceData = DragDropCommonResources.Unknown;

                return false;
            }

            // For example, two selected resources fail here, and SourceData shows Unknown.
            if (selectedResourceCount > 1)
            {
                context.FailReason = "Only one resource can be dragged at a time";
                context.SourceData = DragDropCommonResources.Unknown;

                return false;
            }

            // A single resource named Crane gives "Resource: Crane".
            context.SourceData = SingleResourceFormat.FormatWith(sourceDataText);

            return true;
        }
    }
}
