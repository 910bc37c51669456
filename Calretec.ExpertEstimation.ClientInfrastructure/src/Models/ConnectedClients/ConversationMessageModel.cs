/*
 * Turns a received conversation message DTO into a client model and records the local receive
 * time. When the payload type is Resource, the compressed payload is decompressed into a resource
 * schedule clipboard model; otherwise ResourcePayload stays null. The sender's display name is not
 * in the DTO and is filled in afterwards through SetDisplayName.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Enums.Conversation;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients
{
	public class ConversationMessageModel : IConversationMessageModel
	{
		public ConversationMessageModel(ConversationMessageDto conversationMessageDto)
		{
			MessageId = conversationMessageDto.MessageId;
			SendingUserToken = conversationMessageDto.SendingUserToken;
			// Set from the local clock when the model is built, unlike MessageSentTime, which
			// comes from the DTO.
			MessageReceiveTime = DateTime.Now;
			MessageSentTime = conversationMessageDto.MessageSentTime;
			Message = conversationMessageDto.Message;
			PayloadDataType = conversationMessageDto.PayloadDataType;
			if (PayloadDataType == PayloadDataType.Resource)
			{
				// A null payload skips decompression, and ResourcePayload is left null if nothing
				// is produced.
				var payload = conversationMessageDto.Payload?.DecompressAndDeserialize<ResourceScheduleClipboardModel>();
				if (payload != null)
				{
					ResourcePayload = payload;
				}
			}

			IsDateSeparator = conversationMessageDto.IsDateSeparator;
			IsDataMessage = conversationMessageDto.IsDataMessage;
			Seen = conversationMessageDto.Seen;
		}

		public Guid SendingUserToken { get; }

		public Guid MessageId { get; }

		public DateTime MessageSentTime { get; }

		public DateTime MessageReceiveTime { get; }

		public string Message { get; }

		public ResourceScheduleClipboardModel ResourcePayload { get; set; }

		public string SenderDisplayName { get; set; }

		public PayloadDataType PayloadDataType { get; set; }

		public bool IsDataMessage { get; set; }

		public bool IsDateSeparator { get; set; }

		public bool IsMessageProcessed { get; set; }

		public bool Seen { get; set; }

		public void SetDisplayName(string name)
		{
			SenderDisplayName = name;
		}
	}
}
