/*
 * Implements IUserDefinedColumn as a clipboard model, so a column's id, name, description and
 * reference can travel through data-contract or protobuf serialization.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class UserDefinedColumnClipboardModel : IUserDefinedColumn, IAmAClipboardModel
    {
        /// <summary>
        /// protobuf-net needs a parameterless constructor to create instances; this one leaves
        /// every member at its default.
        /// </summary>
        public UserDefinedColumnClipboardModel()
        {
        }

        /// <summary>
        /// The argument order puts name before description, while the field numbers put description
        /// second.
        /// </summary>
        public UserDefinedColumnClipboardModel(Guid id, string name, string description, string reference)
        {
            Id = id;
            Description = description;
            Name = name;
            Reference = reference;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Reference { get; set; }
    }
}
