/*
 * Defines the replies to resource operations, each readable by both DataContractSerializer and
 * protobuf-net. Three replies carry the new ResourceDto alongside their messages, while the
 * bulk-rename and update replies carry only messages. Every class overrides the error and info
 * lists from ResponseBase so that they sit at protobuf tags 1000 and 1001 and at DataMember order
 * 1000 and 1001, which leaves the low tags free for reply-specific fields.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class AddResourceWithDtoResponse : ResponseBase
    {
        /// <summary>
        /// This member has no Order, so DataContractSerializer writes it ahead of the two ordered
        /// message lists; in protobuf it is field 1.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ResourceDto NewResource { get; set; }

        /// <summary>
        /// The list starts empty, so a newly built reply never holds null. DataContractSerializer
        /// skips initialisers, so after it deserialises a payload that lacks this list, the list
        /// stays null.
        /// </summary>
        [DataMember(Order = 1000)]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember(Order = 1001)]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [DataContract]
    [ProtoContract]
    public class BulkRenameResourceResponse : ResponseBase
    {
        [DataMember(Order = 1000)]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember(Order = 1001)]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [DataContract]
    [ProtoContract]
    public class CloneResourceWithDtoResponse : ResponseBase
    {
        /// <summary>
        /// This is field 2 on the protobuf wire, where the other new-resource replies use 1. The
        /// number is part of the contract, so both ends must agree on it.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public ResourceDto NewResource { get; set; }

        [DataMember(Order = 1000)]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember(Order = 1001)]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [DataContract]
    [ProtoContract]
    public class AddFromLinkedResourceResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public ResourceDto NewResource { get; set; }

        [DataMember(Order = 1000)]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember(Order = 1001)]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateResponse : ResponseBase
    {
        [DataMember(Order = 1000)]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember(Order = 1001)]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
