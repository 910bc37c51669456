/*
 * Holds batch update requests for quoter names, notes and factors, the request that creates
 * resources automatically for a quotation comparison, and the matching responses. Each update
 * request wraps a list of per-quoter DTOs under tag 1, so one message can carry many updates. The
 * responses carry nothing beyond ResponseBase's error and info lists. The resource request splits
 * cost schedule rows into direct and overhead lists, and sends a line number and a lock scope
 * alongside them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    #region Save
    [DataContract]
    [ProtoContract]
    public class UpdateQuoterNameRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Starts as an empty list, so a request can be filled with Add and iterated without a null
        /// check. The notes and factor requests below follow the same pattern.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateQuoterNameRequestDto> Requests { get; set; } = new();
    }


    [DataContract]
    [ProtoContract]
    public class UpdateQuoterNotesRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateQuoterNotesRequestDto> Requests { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateQuoterFactorRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateQuoterFactorRequestDto> Requests { get; set; } = new();
    }

    /// <summary>
    /// Tags 1 to 6 follow declaration order here. A new member must take an unused tag rather than
    /// reuse or shift one.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AutoCreateResourceRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        /// <summary>
        /// Cost schedule data for Direct Resources that should be inserted.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public List<CreateResourceCostScheduleRequestDto> DirectItems { get; set; } = new();

        /// <summary>
        /// Cost schedule data for Overhead Resources that should be inserted.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public List<CreateResourceCostScheduleRequestDto> OverheadItems { get; set; } = new();

        /// <summary>
        /// As a bool, this reads as false whenever the sender leaves it unset.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public bool InsertResources { get; set; }

        /// <summary>
        /// Used to resolve which LastLineNumber should be used
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public int LastLineNumber { get; set; }

        /// <summary>
        /// Typed as a Guid, the same as LockScope on RemoveQuotersRequest.
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public Guid LockScope { get; set; }
    }
    #endregion

    #region Responses
    /// <summary>
    /// The name, notes, factor and fields responses share one shape: only the overridden message
    /// lists, tagged 1000 and 1001 and started empty.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuoterNameResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateQuoterNotesResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateQuoterFactorResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateQuoterFieldsResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    /// <summary>
    /// Reports the outcome of resource creation only through the message lists, and returns no
    /// created resources in this type.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AutoCreateResourceResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }
    #endregion
}
