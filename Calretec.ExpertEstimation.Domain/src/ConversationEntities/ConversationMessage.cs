/*
 * Stores one conversation message: who sent it and when, the optional payload bytes and type, the
 * text, and whether it has been seen. IsDataMessage is derived rather than stored.
 */
using System;
using LiteDB;
using Calretec.ExpertEstimation.Enums.Conversation;

namespace Calretec.ExpertEstimation.Domain.ConversationEntities
{
    public class ConversationMessage
    {
        #region Constructors

        /// <summary>
        /// Leaves every property at its default, so the object can be created first and filled in
        /// through the setters.
        /// </summary>
        public ConversationMessage()
        {
        }

        public ConversationMessage(Guid messageId, Guid senderToken, byte[] payload, PayloadDataType payloadDataType, string message, DateTime messageSentTime, bool seen = false)
        {
            MessageId = messageId;
            SenderToken = senderToken;
            Payload = payload;
            PayloadDataType = payloadDataType;
            Message = message;
            MessageSentTime = messageSentTime;
            Seen = seen;
        }

        #endregion Constructors

        #region Properties

        public Guid MessageId { get; set; }

        public Guid SenderToken { get; set; }

        public DateTime MessageSentTime { get; set; }

        /// <summary>
        /// Computed from PayloadDataType on every read and marked BsonIgnore, so LiteDB doesn't
        /// store it. It is true for any type other than None.
        /// </summary>
        [BsonIgnore]
        public bool IsDataMessage => PayloadDataType != PayloadDataType.None;

        public byte[] Payload { get; set; }

        public PayloadDataType PayloadDataType { get; set; }

        public string Message { get; set; }


        public bool Seen { get; set; }

        #endregion Properties
    }
}
