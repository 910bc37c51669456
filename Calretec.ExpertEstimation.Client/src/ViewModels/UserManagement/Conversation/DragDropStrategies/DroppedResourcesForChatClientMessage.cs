/*
 * Client message that carries a resource drop onto a conversation message. It holds the lock scope
 * the drop happened in and the drop data, which is typed for a conversation message target and a
 * resource schedule clipboard payload.
 */
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClipboardModel;
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.UserManagement.Conversation.DragDropStrategies
{
    public class DroppedResourcesForChatClientMessage : ClientMessageBase
    {
        public DroppedResourcesForChatClientMessage(Guid lockScope, DropData<ConversationMessageViewModel, ResourceScheduleClipboardModel> resourceData)
        {
            LockScope = lockScope;
            Data = resourceData;
        }

        public Guid LockScope { get; set; }

        public DropData<ConversationMessageViewModel, ResourceScheduleClipboardModel> Data { get; set; }
    }
}
