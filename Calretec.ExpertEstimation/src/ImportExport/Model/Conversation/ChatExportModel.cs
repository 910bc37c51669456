/*
 * Carries chat data for export and import. ChatExport is the root and holds users and
 * conversations. Each export type has a parameterless constructor for serializers and a full
 * constructor. Each import type is built only from its export counterpart, copying it field by
 * field. Arrays and payload bytes pass by reference, not as copies.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Enums.Conversation;

namespace Calretec.ExpertEstimation.ImportExport.Model.Conversation
{
	/// <summary>
	/// Root object for a chat export: one users list and one conversations list, each wrapped in
	/// its own holder type.
	/// </summary>
	public class ChatExport
	{
		public UsersExport Users { get; set; }
		public ConversationsExport Conversations { get; set; }
	}

	public class ConversationExportModel
	{
		/// <summary>
		/// Empty constructor used when a serializer creates the object before setting its
		/// properties.
		/// </summary>
		public ConversationExportModel()
		{
		}

		public ConversationExportModel(Guid id, Guid[] userTokens, ConversationMessageExportModel[] messages, ConversationViewStatusExportModel[] conversationStatuses)
		{
			Id = id;
			UserTokens = userTokens;
			Messages = messages;
			ConversationStatuses = conversationStatuses;
		}

		public Guid Id { get; set; }

		public Guid[] UserTokens { get; set; }

		public ConversationMessageExportModel[] Messages { get; set; }

		public ConversationViewStatusExportModel[] ConversationStatuses { get; set; }
	}

	public class ConversationMessageExportModel
	{
		public ConversationMessageExportModel()
		{
		}

		public ConversationMessageExportModel(Guid senderToken, DateTime messageSentTime, string message, byte[] payload, PayloadDataType payloadDataType, bool isDataMessage)
		{
			SenderToken = senderToken;
			MessageSentTime = messageSentTime;
			IsDataMessage = isDataMessage;
			Payload = payload;
			PayloadDataType = payloadDataType;
			Message = message;
		}

		public Guid SenderToken { get; set; }

		public DateTime MessageSentTime { get; set; }

		public bool IsDataMessage { get; set; }

		public byte[] Payload { get; set; }

		public PayloadDataType PayloadDataType { get; set; }

		public string Message { get; set; }
	}

	public class ConversationImportModel
	{
		/// <summary>
		/// Converts an exported conversation. Messages and ConversationStatuses must not be null,
		/// because Enumerable.Select throws ArgumentNullException on a null source.
		/// </summary>
		public ConversationImportModel(ConversationExportModel model)
		{
			Id = model.Id;
			// The same UserTokens array is shared with the export model, so a change to one shows
			// in the other.
			UserTokens = model.UserTokens;
			// Each message is wrapped in a new import model, so the result is a new array of the
			// same length and order.
			Messages = model.Messages.Select(message => new ConversationMessageImportModel(message)).ToArray();
			// View statuses are rebuilt as new import objects that copy the SDDL string and the
			// last-viewed time.
			ConversationStatuses = model.ConversationStatuses.Select(c => new ConversationViewStatusImportModel
			{
				WindowsSddl                 = c.WindowsSddl,
				LastViewedConversation      = c.LastViewedConversation
			}).ToArray();
		}

		public Guid Id { get; set; }

		public Guid[] UserTokens { get; set; }

		/// <summary>
		/// True for two or fewer participants. For example, 2 tokens gives true and 3 gives false.
		/// Zero tokens also gives true, and a null UserTokens throws.
		/// </summary>
		public bool IsDirect => UserTokens.Length <= 2;

		public ConversationMessageImportModel[] Messages { get; set; }

		public ConversationViewStatusImportModel[] ConversationStatuses { get; set; }
	}

	public class ConversationMessageImportModel
	{
		/// <summary>
		/// Copies every field. Payload is the same byte array, not a clone.
		/// </summary>
		public ConversationMessageImportModel(ConversationMessageExportModel model)
		{
			SenderToken = model.SenderToken;
			MessageSentTime = model.MessageSentTime;
			IsDataMessage = model.IsDataMessage;
			Payload = model.Payload;
			PayloadDataType = model.PayloadDataType;
			Message = model.Message;
		}

		public Guid SenderToken { get; set; }

		public DateTime MessageSentTime { get; set; }

		public bool IsDataMessage { get; set; }

		public byte[] Payload { get; set; }

		public PayloadDataType PayloadDataType { get; set; }

		public string Message { get; set; }
	}

	public class ConversationsExport
	{
		public ConversationExportModel[] Conversations { get; set; }
	}

	public class ConversationViewStatusExportModel
	{
		public string WindowsSddl { get; set; }

		public DateTime LastViewedConversation { get; set; }
	}

	public class UserExportModel
	{
		public UserExportModel()
		{
		}

		/// <summary>
		/// The id argument becomes UserToken, and windowsUserSddl is stored in UserSddl.
		/// </summary>
		public UserExportModel(Guid id, string userName, string windowsUserSddl, string displayName, DateTime? lastOnline)
		{
			UserToken   = id;
			UserName    = userName;
			UserSddl    = windowsUserSddl;
			DisplayName = displayName;
			LastOnline  = lastOnline;
		}

		public Guid UserToken { get; set; }

		public string UserSddl { get; set; }

		public string UserName { get; set; }

		public string DisplayName { get; set; }

		public DateTime? LastOnline { get; set; }
	}

	public class UserImportModel
	{
		/// <summary>
		/// UserSddl from the export model is stored here as WindowsUserSddl. Renaming either side
		/// breaks this mapping.
		/// </summary>
		public UserImportModel(UserExportModel model)
		{
			UserToken         = model.UserToken;
			UserName          = model.UserName;
			WindowsUserSddl   = model.UserSddl;
			DisplayName       = model.DisplayName;
			LastOnline        = model.LastOnline;
		}

		public Guid UserToken { get; set; }

		public string UserName { get; set; }

		public string DisplayName { get; set; }

		public string WindowsUserSddl { get; set; }

		public DateTime? LastOnline { get; set; }
	}

	public class ConversationViewStatusImportModel
	{
		public string WindowsSddl { get; set; }

		public DateTime LastViewedConversation { get; set; }
	}

	public class UsersExport
	{
		public UserExportModel[] Users { get; set; }
	}
}
