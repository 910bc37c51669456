/*
 * Response messages for the requests above, in two styles. The ResponseBase subclasses expose
 * inherited error and info message lists. The ISaveResponse classes hold a list of rejection
 * reasons and derive a Success flag from it. All are tagged for protobuf-net by field number and
 * for data contract serialization by name. Only the lists cross the wire; Success is computed
 * wherever the object lives.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.CostEstimate
{
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemCostEstimateResponse : ResponseBase
    {
        /// <summary>
        /// Overriding the inherited lists here attaches protobuf field numbers 1000 and 1001 and
        /// DataMember marking on this type. Every ResponseBase response in this file uses the same
        /// two numbers.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateOverheadCostScheduleItemCostEstimateResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateGroupResourceCostEstimateResponse : ISaveResponse
    {
        /// <summary>
        /// Success is derived, not stored. ProtoIgnore and the missing DataMember keep it off both
        /// wires, and the receiver recomputes it from the list. It is true exactly when
        /// IsNullOrEmpty holds for ReasonsWhySaveWasRejected: an empty list gives true, and a list
        /// with one reason gives false.
        /// </summary>
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        /// <summary>
        /// Starts as an empty list, so a new response reports Success until a reason is added.
        /// protobuf-net writes nothing for an empty list and runs the parameterless constructor by
        /// default, so the receiver again starts from an empty list.
        /// </summary>
        [ProtoMember(100)]
        [DataMember]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateMatrixTemplateCostEstimateResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateQuotationCostEstimateResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }

    /// <summary>
    /// Same Success and reason-list pattern as the group resource response, with the list again at
    /// field 100.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class SaveQuestionDefinesForScheduleItemResponse : ISaveResponse
    {
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        [ProtoMember(100)]
        [DataMember]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }

    [ProtoContract]
    [DataContract]
    public class SaveQuestionDefinesForGroupResourceResponse : ISaveResponse
    {
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        [ProtoMember(100)]
        [DataMember]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }

    [ProtoContract]
    [DataContract]
    public class SaveManagedDefinesResponse : ISaveResponse
    {
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        [ProtoMember(100)]
        [DataMember]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }

    [ProtoContract]
    [DataContract]
    public class SaveManagedDefinesForQuotationComparisonResponse : ISaveResponse
    {
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        [ProtoMember(100)]
        [DataMember]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }

    [ProtoContract]
    [DataContract]
    public class SaveManagedDefinesForMatrixCostEstimateTemplateResponse : ISaveResponse
    {
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        [ProtoMember(100)]
        [DataMember]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }
}
