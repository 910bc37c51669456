/*
 * Holds a message id and text for the response message lists; ToString returns only the text, so
 * string formatting shows just the message.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos
{
    [ProtoContract, DataContract]
    public class ResponseMessage
    {
        public ResponseMessage()
        { }

        public ResponseMessage(Guid id, string errorMessage)
        {
            Id = id;
            ErrorMessage = errorMessage;
        }

        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public string ErrorMessage { get; set; }

        public override string ToString() => ErrorMessage;
    }
}
