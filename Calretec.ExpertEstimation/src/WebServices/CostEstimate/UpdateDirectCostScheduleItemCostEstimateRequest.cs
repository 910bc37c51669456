/*
 * Request messages that say which cost estimate or define list to save and carry its new contents.
 * Each class implements IRequest and is tagged for both protobuf-net and data contract
 * serialization. The first five wrap an UpdateCostEstimateDto, keyed by a schedule item, a group
 * name, a matrix plus template, or a quotation comparison plus quoter. The rest carry a
 * QuestionDefineListDto or ManagedDefineListDto with their own keys. Protobuf field numbers
 * identify members on the wire, so renumbering them breaks exchange with peers built on the
 * current numbers.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.CostEstimate
{
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemCostEstimateRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ScheduleItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public UpdateCostEstimateDto UpdateCostEstimateDto { get; set; }
    }

    /// <summary>
    /// Same fields and numbers as the direct-cost request, so only the message type separates the
    /// two.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadCostScheduleItemCostEstimateRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ScheduleItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public UpdateCostEstimateDto UpdateCostEstimateDto { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateGroupResourceCostEstimateRequest : IRequest
    {
        /// <summary>
        /// The group is named by a string rather than a Guid. protobuf-net writes nothing for null,
        /// so a null name arrives as null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string GroupName { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public UpdateCostEstimateDto UpdateCostEstimateDto { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateMatrixTemplateCostEstimateRequest : IRequest
    {
        /// <summary>
        /// MatrixId and MatrixCostEstimateTemplateId travel together as the key of the target.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid MatrixCostEstimateTemplateId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public UpdateCostEstimateDto UpdateCostEstimateDto { get; set; }
    }


    [ProtoContract]
    [DataContract]
    public class UpdateQuotationCostEstimateRequest : IRequest
    {
        /// <summary>
        /// QuotationComparisonId and QuoterId travel together as the key of the target.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid QuotationComparisonId { get; set; }
        [ProtoMember(2)]
        [DataMember]
        public Guid QuoterId { get; set; }
        [ProtoMember(3)]
        [DataMember]
        public UpdateCostEstimateDto UpdateCostEstimateDto { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class SaveQuestionDefinesForScheduleItemRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public QuestionDefineListDto QuestionDefineList { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ScheduleItemId { get; set; }

        /// <summary>
        /// An unset enum goes out as its zero value, so the receiver cannot tell it apart from an
        /// explicit zero member.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public CostScheduleType CostScheduleType { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class SaveQuestionDefinesForGroupResourceRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public QuestionDefineListDto QuestionDefineList { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid GroupResourceId { get; set; }
    }


    [ProtoContract]
    [DataContract]
    public class SaveManagedDefinesRequest : IRequest
    {
        /// <summary>
        /// Here the define list sits at field 1 and the key follows, unlike the two requests below,
        /// so field numbers are not interchangeable between these message types.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ManagedDefineListDto ManagedDefineList { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateId { get; set; }

        /// <summary>
        /// Sent alongside CostEstimateId. Like any enum it defaults to zero when unset.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public ManagedDefinesArea ManagedDefineArea { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class SaveManagedDefinesForQuotationComparisonRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ComparisonId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid QuoterId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public ManagedDefineListDto ManagedDefineList { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class SaveManagedDefinesForMatrixCostEstimateTemplateRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid MatrixCostEstimateTemplateId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public ManagedDefineListDto ManagedDefineList { get; set; }
    }
}
