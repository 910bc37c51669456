/*
 * Requests that change resources and their rates: a general update under an optional lock scope, a
 * sync of the base and sell rates of linked base resources under a lock scope, and linking or
 * unlinking base and sell rates to cells. Linking and unlinking use the same element types, so
 * whether a cell link is made or removed is decided by the request class, not by the element.
 * Every member has an explicit DataMember order equal to its protobuf tag.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class UpdateRequest : IRequest
    {
        /// <summary>
        /// The scope is nullable here, while the sync request's scope is a plain Guid that defaults
        /// to Guid.Empty.
        /// </summary>
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public Guid? LockScope { get; set; }

        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public List<UpdateResourceRequest> Requests { get; set; } =
            new List<UpdateResourceRequest>();
    }

    [DataContract]
    [ProtoContract]
    public class SyncLinkedBaseResourceRatesRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public Guid LockScope { get; set; }

        /// <summary>
        /// Base-rate and sell-rate syncs travel in separate lists, fields 2 and 3, and either list
        /// may be empty.
        /// </summary>
        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public List<SyncLinkedBaseResourceBaseRateRequest> BaseRateRequests { get; set; } =
            new List<SyncLinkedBaseResourceBaseRateRequest>();

        [DataMember(Order = 3)]
        [ProtoMember(3)]
        public List<SyncLinkedBaseResourceSellRateRequest> SellRateRequests { get; set; } =
            new List<SyncLinkedBaseResourceSellRateRequest>();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateBaseResourceBaseRateLinkToExcelCellRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public List<UpdateBaseResourceBaseRateExcelLinkRequest> Requests { get; set; } =
            new List<UpdateBaseResourceBaseRateExcelLinkRequest>();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateBaseResourceSellRateLinkToExcelCellRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public List<UpdateBaseResourceSellRateExcelLinkRequest> Requests { get; set; } =
            new List<UpdateBaseResourceSellRateExcelLinkRequest>();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateBaseResourceBaseRateUnlinkFromExcelCellRequest : IRequest
    {
        /// <summary>
        /// This uses the same element type as the link request above, so only the class marks this
        /// request as an unlink.
        /// </summary>
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public List<UpdateBaseResourceBaseRateExcelLinkRequest> Requests { get; set; } =
            new List<UpdateBaseResourceBaseRateExcelLinkRequest>();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateBaseResourceSellRateUnlinkFromExcelCellRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public List<UpdateBaseResourceSellRateExcelLinkRequest> Requests { get; set; } =
            new List<UpdateBaseResourceSellRateExcelLinkRequest>();
    }
}
