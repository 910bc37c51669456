/*
 * Declares the responses returned when a quotation comparison's name, description, fields or
 * resources are updated. None of them adds a payload. Each only overrides ResponseBase's error and
 * info message lists, marking them DataMember and tagging them 1000 and 1001 for protobuf-net.
 * Each starts the lists empty so messages can be added without a null check.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    #region Responses
    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonNameResponse : ResponseBase
    {
        /// <summary>
        /// Protobuf tags are a member's identity on the wire. Renumbering 1000 or 1001 here breaks
        /// exchange with peers that use the current numbering.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonDescriptionResponse : ResponseBase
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
    public class UpdateQuotationComparisonsFieldsResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }

    /// <summary>
    /// Has the same shape as the three types above, so all four responses serialize in exactly the
    /// same way.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuotationResourcesResponse : ResponseBase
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
