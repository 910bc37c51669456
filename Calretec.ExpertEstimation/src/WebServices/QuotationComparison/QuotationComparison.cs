/*
 * Groups the request for cloning a quoter with the responses for creating, deleting and
 * reinserting quotation comparisons. Creation returns the new comparison as a
 * QuotationComparisonDto. Deletion returns QuotationComparisonReinsertModel items, and the
 * reinsert response lists the ids of restored comparisons as Guids.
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
    public class CloneQuoterRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Parameterless constructor for deserialization. Code that builds a request uses the
        /// constructor taking two Guids.
        /// </summary>
        private CloneQuoterRequest() { }

        /// <summary>
        /// The first Guid names the comparison and the second names the quoter to clone. Both are
        /// stored unchecked, so an unset Guid passes through as is.
        /// </summary>
        public CloneQuoterRequest(Guid quotationComparisonId, Guid quoterToCloneId)
        {
            this.QuotationComparisonId = quotationComparisonId;
            this.QuoterToCloneId = quoterToCloneId;
        }

        /// <summary>
        /// Both ids have private setters, so after construction only deserialization assigns them.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid QuoterToCloneId { get; private set; }
    }

    #region Responses
    [DataContract]
    [ProtoContract]
    public class CreateQuotationComparisonResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public QuotationComparisonDto NewComparison { get; set; }

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class DeleteQuotationComparisonsResponse : DeleteResponse
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace this pre-initialized list when deserializing,
        /// instead of appending the decoded items to it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<QuotationComparisonReinsertModel> ReInsertModels { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class ReinsertQuotationComparisonsResponse : ResponseBase
    {
        /// <summary>
        /// Tag 1 holds the payload, and the messages keep 1000 and 1001 like the other ResponseBase
        /// subclasses here.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ReinsertedQuotationComparisons { get; set; } = new();

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }
    #endregion
}
