/*
 * Reads conversations from the query domain service and maps them to DTOs, creates new
 * conversations, and stores and distributes messages. A client text or data message is first
 * persisted through AddMessage, and only if that succeeds does Send copy it into a
 * ConversationMessageDto and route it. A conversation that includes the Savvy user token is
 * treated as a bot chat: a message from anyone else is answered by the conversation bot, and the
 * reply re-enters the send path under the Savvy token, so it is stored and broadcast like a user
 * message. Other messages are pushed to every connected client, and an offline recipient may also
 * be emailed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using S = Calretec.ExpertEstimation.Server.Properties.Resources;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Dtos.ServerOptions;
using Calretec.ExpertEstimation.Dtos.ServerOptions.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Server.Features.Bots.ConversationBot;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Conversation;

namespace Calretec.ExpertEstimation.Server.Features.Conversations
{
    public partial class ConversationManager : IConversationManager
    {
        private readonly IMessageSender _messageSender;
        /// <summary>
        /// Produces reply text for messages sent into conversations that include the Savvy user
        /// token; only MakeABotResponse calls it.
        /// </summary>
        private readonly IConversationBot _conversationBot;
        /// <summary>
        /// Supplies known users with their online state, display name and email, and keeps the
        /// per-user record that gates offline emails.
        /// </summary>
        private readonly IConnectedUsersManager _connectedUsersManager;
        /// <summary>
        /// Read on every offline-email check, so a settings change applies to the next message
        /// without a restart.
        /// </summary>
        private readonly IServerOptionsQueryService _serverOptionsQueryService;

        /// <summary>
        /// Only stores the injected services; nothing is called here.
        /// </summary>
        public ConversationManager(IMessageSender messageSender, IConnectedClientManager connectedClientManager, IConversationBot conversationBot, IConversationQueryDomainService conversationQueryDomainService, IConversationUpdateDomainService conversationUpdateDomainService, IUserQueryDomainService userQueryDomainService, IConnectedUsersManager connectedUsersManager, IServerOptionsQueryService serverOptionsQueryService, ISendMailMessages mailSendingService)
        {
            _messageSender = messageSender;
            _connectedClientManager = connectedClientManager;
            _conversationBot = conversationBot;
            _conversationQueryDomainService = conversationQueryDomainService;
            _conversationUpdateDomainService = conversationUpdateDomainService;
            _userQueryDomainService = userQueryDomainService;
            _connectedUsersManager = connectedUsersManager;
            _serverOptionsQueryService = serverOptionsQueryService;
            _mailSendingService = mailSendingService;
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing, so callers must check before use.
        /// </summary>
        public ConversationDto GetConversation(Guid conversationId)
        {
            var conversation = _conversationQueryDomainService.GetConversation(conversationId);
            if (conversation == null) return null;

            return ToDto(conversation);
        }

        public IEnumerable<ConversationDto> GetConversationsForUser(Guid userToken)
        {
            var conversations = _conversationQueryDomainService.GetConversationsForUser(userToken);

            // Select is deferred, so every enumeration of the result maps the domain conversations
            // again.
            return conversations.Select(ToDto);
        }

        public IEnumerable<ConversationDto> GetConversations()
        {
            // The result is materialised through the id dictionary, so duplicate conversation ids
            // throw here too.
            var conversationsById = GetConversationsById();
                
            return conversationsById.Values.ToArray();
        }

        public ConversationDto CreateConversation(Guid[] userTokens)
        {
            // The new conversation gets a fresh Guid and the token array exactly as given; it is
            // not checked here.
            var newConversation = new Conversation { Id = Guid.NewGuid(), UserTokens = userTokens };
            var savedConversation = _conversationUpdateDomainService.AddConversation(newConversation);
            // Maps what the update service returned, so any values it assigns on save appear in
            // the DTO.
            return ToDto(savedConversation);
        }

        /// <summary>
        /// ToDictionary throws ArgumentException if two conversations share an id. SendMessage
        /// calls this for every message, so each send loads and maps all conversations with all
        /// their messages.
        /// </summary>
        private Dictionary<Guid, ConversationDto> GetConversationsById()
        {
            var conversationDtos = _conversationQueryDomainService.GetConversations().Select(ToDto).ToArray();
            return conversationDtos.ToDictionary(k => k.ConversationId);
        }

        public SendConversationMessageResponseDto SendClientTextMessage(SendConversationTextMessageRequestDto request)
        {
            // Persisting comes first: a message that cannot be stored is neither broadcast nor
            // answered by the bot.
            if (!_conversationUpdateDomainService.AddMessage(request.ConversationId, request.SendingUserToken,
                request.Payload, request.PayloadDataType, request.Message, request.MessageId,
                request.MessageSentTime))
            {
                // The failure response carries Guid.Empty rather than the request's MessageId.
                return ReportMessageSentFailure();
            }

            return Send(request);
        }

        /// <summary>
        /// Same flow as SendClientTextMessage; the request type differs only in the IsDataMessage
        /// value that Send copies.
        /// </summary>
        public SendConversationMessageResponseDto SendClientDataMessage(SendConversationDataMessageRequestDto request)
        {
            if (!_conversationUpdateDomainService.AddMessage(request.ConversationId, request.SendingUserToken,
                request.Payload, request.PayloadDataType, request.Message, request.MessageId, request.MessageSentTime))
            {
                return ReportMessageSentFailure();
            }

            return Send(request);
        }

        private SendConversationMessageResponseDto Send(ConversationMessageDtoBase message)
        {
            // Copies the shared base fields into a fresh DTO; Seen keeps its default of false.
            var request = new ConversationMessageDto()
            {
                ConversationId = message.ConversationId,
                MessageId = message.MessageId,
                SendingUserToken = message.SendingUserToken,
                IsDataMessage = message.IsDataMessage,
                MessageSentTime = message.MessageSentTime,
                Message = message.Message,
                Payload = message.Payload,
                PayloadDataType = message.PayloadDataType
            };

            return SendMessage(request);
        }

        private SendConversationMessageResponseDto SendMessage(ConversationMessageDto request)
        {
            var conversationsById = GetConversationsById();

            // The message has already been stored by AddMessage at this point, so this exception
            // does not undo that.
            if (!conversationsById.ContainsKey(request.ConversationId))
                throw new ExpertEstimationException("Unknown Conversation. Ensure a conversations is known by Server before sending a message.");

            var conversation = conversationsById[request.ConversationId];
            // Takes the first token that differs from the sender. For tokens [A, B] sent by A this
            // yields B; with more participants only the first other one becomes the recipient, and
            // Guid.Empty is returned when none differs.
            Guid recipientId = conversation.UserTokens.FirstOrDefault(i => i != request.SendingUserToken);

            var knownUsers = _connectedUsersManager.GetAllKnownUsers();
            ConnectedUserForMessagingDto recipient =
                knownUsers.FirstOrDefault(i => i.UserTokenId == recipientId);
            // The fallback name appears only in the offline email body.
            string senderName = knownUsers.FirstOrDefault(i => i.UserTokenId == request.SendingUserToken)?.DisplayName ??
                                "Unknown Expert Estimation User";

            // The bot branch applies only to messages from non-bot users; the bot's own replies
            // fall through to the normal delivery below.
            if (conversation.UserTokens.Contains(CommonConstants.SavvyUserToken) &&
                request.SendingUserToken != CommonConstants.SavvyUserToken)
            {
                // In this branch the user's own message is not broadcast; only the bot's reply,
                // sent through the public send methods, reaches clients.
                return MakeABotResponse(request);
            }
            else
            {
                // User Conversation Here
                // Undelivered Message Logic

                if (recipient == null)
                {
                    // An unknown recipient yields MessageSent false even though the message was
                    // already stored.
                    return new SendConversationMessageResponseDto
                    {
                        ConversationMessageId = request.MessageId,
                        MessageSent = false,
                        MessageSentCount = 0
                    };
                }

                // Email is attempted before the broadcast and does not change the response.
                if (ValidToSendOfflineMessage(recipient))
                {
                    SendOfflineMessage(recipient, request.ConversationId, senderName, request.Message);
                }

                // One notification per connected client, each carrying that client's id and a
                // one-element list holding this message.
                var conversationsMessageSentMessages = _connectedClientManager.GetAllClients().Select(client => new ConversationMessageSentMessage
                {
                    ClientId = client.Id,
                    ConversationId = request.ConversationId,
                    Messages = new List<ConversationMessageDto> { request }
                }).ToArray();

                int messageSentCount = 0;
                // The count rises once per notification handed to the sender. For three connected
                // clients it is 3, whatever each send achieves.
                foreach (var conversationMessageSent in conversationsMessageSentMessages)
                {
                    _messageSender.SendMessageToAllSubscribers(conversationMessageSent);
                    messageSentCount++;
                }

                return new SendConversationMessageResponseDto
                {
                    ConversationMessageId = request.MessageId,
                    MessageSent = true,
                    MessageSentCount = messageSentCount
                };
            }
        }

        public bool MarkMessagesAsSeen(Guid conversationId, Guid userTokenId)
        {
            // The update service takes the user token first, the reverse of this method's
            // parameter order.
            return _conversationUpdateDomainService.MarkMessagesAsRead(userTokenId, conversationId);
        }

        public void SetConversationLastViewedToNow(Guid conversationId, Guid userTokenId)
        {
            // Last-viewed times are keyed by the user's Windows SDDL, not the token, matching
            // LastReadByUserId in the conversation DTO.
            var user = _userQueryDomainService.GetUser(userTokenId);
            _conversationUpdateDomainService.SetLastViewedTimeToNow(conversationId, user.WindowsUserSddl);
        }

        private SendConversationMessageResponseDto MakeABotResponse(ConversationMessageDto request)
        {
            // The bot sees only the text; any payload is copied unchanged into the reply.
            var message = _conversationBot.SendAMessage(request.Message);

            // The reply mirrors the incoming kind, so a data message gets a data reply with the
            // same payload and type.
            if (request.IsDataMessage)
            {
                var dataRequest = new SendConversationDataMessageRequestDto
                {
                    ConversationId = request.ConversationId,
                    SendingUserToken = CommonConstants.SavvyUserToken,
                    MessageSentTime = DateTime.Now,
                    MessageId = Guid.NewGuid(),
                    Message = message,
                    PayloadDataType = request.PayloadDataType,
                    IsDataMessage = request.IsDataMessage,
                    Payload = request.Payload
                };
                // This re-enters the full persist-and-send path. It cannot loop back here because
                // the sender is now the Savvy token.
                SendClientDataMessage(dataRequest);
            }

            else
            {
                var textRequest = new SendConversationTextMessageRequestDto
                {
                    ConversationId = request.ConversationId,
                    SendingUserToken = CommonConstants.SavvyUserToken,
                    MessageSentTime = DateTime.Now,
                    MessageId = Guid.NewGuid(),
                    Message = message,
                    PayloadDataType = request.PayloadDataType,
                    IsDataMessage = request.IsDataMessage,
                    Payload = request.Payload
                };
                // The result of the reply's send is discarded.
                SendClientTextMessage(textRequest);
            }

            // The response refers to the user's original MessageId, not the reply's new id.
            return new SendConversationMessageResponseDto
            {
                ConversationMessageId = request.MessageId,
                MessageSent = true,
                MessageSentCount = 5
            };
        }

        /// <summary>
        /// ConversationId and Id both receive the domain id. LastReadByUserId maps each Windows
        /// SDDL to its last-viewed time, and ToDictionary throws if one SDDL appears twice.
        /// </summary>
        private ConversationDto ToDto(Conversation conversation)
        {
            return new ConversationDto
            {
                UserTokens = conversation.UserTokens,
                ConversationId = conversation.Id,
                Id = conversation.Id,
                ConversationMessages = conversation.Messages.Select(ToDto).ToList(),
                LastReadByUserId = conversation.UserConversationViewStatuses.ToDictionary(k => k.WindowsSddl,
                    v => v.LastViewedConversation),
            };
        }

        /// <summary>
        /// Maps one stored message field by field, including its Seen flag.
        /// </summary>
        private ConversationMessageDto ToDto(ConversationMessage message)
        {
            return new ConversationMessageDto
            {
                MessageId = message.MessageId,
                SendingUserToken = message.SenderToken,
                MessageSentTime = message.MessageSentTime,
                Message = message.Message,
                PayloadDataType = message.PayloadDataType,
                Payload = message.Payload,
                IsDataMessage = message.IsDataMessage,
                Seen = message.Seen
            };
        }


        private bool ValidToSendOfflineMessage(ConnectedUserForMessagingDto recipient)
        {
            // Settings are fetched anew on every call.
            var conversationSettings = _serverOptionsQueryService.GetConversationSettings(new GetConversationSettingsRequest()).ConversationSettings;
            
            // All four conditions must hold. An offline user who allows offline messages and has a
            // non-blank email gets none while the server-wide setting is off.
            return (!recipient.IsOnline && recipient.EnableOfflineMessages && recipient.EmailAddress.IsNotNullOrWhiteSpace() &&
                    conversationSettings.OfflineMessagingEnabled);

        }

        private void SendOfflineMessage(ConnectedUserForMessagingDto recipient, Guid conversationId, string senderName,
            string message)
        {
            // Mail goes out only when TryAddOfflineConversationId returns true for this user and
            // conversation.
            if (UserHasNotReceivedOfflineMessageForThisConversation(recipient.UserTokenId, conversationId))
                _mailSendingService.SendMessage(recipient.DisplayName, recipient.EmailAddress,
                    S.OfflineMessageSubject,
                    S.OfflineMessageBody.FormatWith(recipient.DisplayName, senderName, message),
                    (ConversationSettingsDto)null);
        }

        private bool UserHasNotReceivedOfflineMessageForThisConversation(Guid userToken, Guid conversationId)
        {
            return _connectedUsersManager.TryAddOfflineConversationId(userToken, conversationId);
        }

        /// <summary>
        /// Shared failure result for messages that could not be stored.
        /// </summary>
        private SendConversationMessageResponseDto ReportMessageSentFailure()
        {
            return new SendConversationMessageResponseDto
            {
                ConversationMessageId = Guid.Empty,
                MessageSentCount = 0,
                MessageSent = false
            };
        }
    }
}
