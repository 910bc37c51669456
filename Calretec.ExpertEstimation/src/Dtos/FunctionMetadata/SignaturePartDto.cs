/*
 * One piece of a function signature: its Text and an optional Index.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class SignaturePartDto
    {
        protected SignaturePartDto()
        {
        }

        public SignaturePartDto(string value)
        {
            Text = value;
        }

        [DataMember, ProtoMember(1)]
        public string Text { get; set; }

        /// <summary>
        /// The public constructor leaves this null, so a part carries an index only if one is
        /// assigned afterwards.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public int? Index { get; set; }
    }
}
