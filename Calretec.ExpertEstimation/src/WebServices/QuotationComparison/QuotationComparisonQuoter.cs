/*
 * Defines the messages for managing the quoters of one quotation comparison: choosing and
 * confirming the selected quoter, adding a quoter, removing several at once, and restoring removed
 * ones. Every request names the comparison by QuotationComparisonId. Removal answers with
 * QuotationComparisonQuoterReinsertModel items, the same type the reinsert request carries. The
 * reinsert response reports the restored quoter ids, selection reports a quoter id, and adding
 * returns the new quoter as a DTO.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    [DataContract]
    [ProtoContract]
    public class UpdateSelectedQuoterRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid QuoterId { get; set; }
    }

    /// <summary>
    /// Has the same members and tags as UpdateSelectedQuoterRequest. Only the type tells the two
    /// operations apart.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateSelectedQuoterConfirmedRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid QuoterId { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class UpdateSelectedQuoterResponse : ResponseBase
    {
        /// <summary>
        /// Tag 1 carries a selected quoter id back to the caller, while the confirmed response
        /// below carries only messages.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SelectedQuoterId { get; set; }

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateSelectedQuoterConfirmedResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    /// <summary>
    /// Only the comparison id is sent. The response's NewQuoter holds whatever quoter the service
    /// creates.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AddQuoterRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class AddQuoterResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public QuoterDto NewQuoter { get; set; }

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    [ProtoContract]
    [DataContract]
    public class RemoveQuotersRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        /// <summary>
        /// LockScope is declared before IdsToRemove but uses tag 3. The wire format follows tag
        /// numbers, not declaration order, so these numbers must stay as they are.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public Guid LockScope { get; set; }

        /// <summary>
        /// Starts empty so quoter ids can be added directly. This type does not filter duplicates.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public List<Guid> IdsToRemove { get; set; } = new();
    }

    [ProtoContract]
    [DataContract]
    public class RemoveQuotersResponse : DeleteResponse
    {
        /// <summary>
        /// OverwriteList replaces the initialized empty list during protobuf deserialization rather
        /// than appending to it. These models are the type that ReinsertQuotersRequest accepts in
        /// QuotersToReinsert.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<QuotationComparisonQuoterReinsertModel> ReInsertModels { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class ReinsertQuotersRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        /// <summary>
        /// Under tag 2, beside the comparison id under tag 1, so each restore request targets a
        /// single comparison.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public List<QuotationComparisonQuoterReinsertModel> QuotersToReinsert { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class ReinsertQuotersResponse : ResponseBase
    {
        /// <summary>
        /// Tag 1 lists the restored quoter ids as Guids, and the messages stay at 1000 and 1001.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ReinsertedQuoters { get; set; } = new();

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }
}
