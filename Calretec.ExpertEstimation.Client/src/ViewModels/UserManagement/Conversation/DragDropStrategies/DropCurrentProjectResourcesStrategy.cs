/*
 * Handles a current-project resource dropped onto a conversation message by publishing the drop as
 * a client message. The attribute ties this strategy to that drag format. The strategy does no
 * processing itself and leaves the work to whatever handles DroppedResourcesForChatClientMessage
 * for the same lock scope.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.UserManagement.Conversation.DragDropStrategies
{
    [DragDropStrategy(DragDropDataFormats.CurrentProjectResource)]
    public class DropCurrentProjectResourcesStrategy : DragDropStrategy<DropData<ConversationMessageViewModel, ResourceScheduleClipboardModel>>
    {
        private readonly IClientEventBroker _clientEventBroker;

        public DropCurrentProjectResourcesStrategy(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void HandleDroppedData(Guid lockScope, DropData<ConversationMessageViewModel, ResourceScheduleClipboardModel> dropData)
        {
            _clientEventBroker.PublishClientMessage(new DroppedResourcesForChatClientMessage(lockScope, dropData));
        }
    }
}
