/*
 * Resource records for reinsertion and their supporting types. ResourceReInsertModel is an
 * abstract base with shared members under protobuf tags 101 to 112. BaseResourceReInsertModel and
 * GroupResourceReInsertModel derive from it. ProtoInclude tags 10001 and 10002 tell protobuf-net
 * which subtype a payload holds. KnownType does the same for the DataContract serializer.
 * protobuf-net writes each subtype's fields in a nested message under its include tag, so subtype
 * tags starting at 1 do not clash with the base's tags. ResourceUnitPerUnitReInsertModel and
 * SpreadGroupReInsertModel are standalone contracts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
    /// <summary>
    /// The include tags 10001 and 10002 share one numbering space with the member tags 101 to 112
    /// in this contract. A new member or subtype needs a tag unused by all of them.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ResourceReInsert", Namespace = "http://calretec.com.au/ExpertEstimation")]
    [KnownType(typeof(BaseResourceReInsertModel))]
    [KnownType(typeof(GroupResourceReInsertModel))]
    [ProtoContract]
    [ProtoInclude(10001, typeof(BaseResourceReInsertModel))]
    [ProtoInclude(10002, typeof(GroupResourceReInsertModel))]
    public abstract class ResourceReInsertModel : IRequestResponse
    {
        [DataMember]
        [ProtoMember(101)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(102)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(103)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(104)]
        public string Unit { get; set; }

        [DataMember]
        [ProtoMember(105)]
        public DateTimeOffset? RateLastChanged { get; set; }

        [DataMember]
        [ProtoMember(106)]
        public ResourceType ResourceType { get; set; }

        [DataMember]
        [ProtoMember(107)]
        public Guid FolderId { get; set; }

        [DataMember]
        [ProtoMember(108)]
        public ResourceState State { get; set; }

        [DataMember]
        [ProtoMember(109)]
        public string AutomaticFormula { get; set; }

        [DataMember]
        [ProtoMember(110)]
        public Dtos.ProjectManagement.ProjectSource ProjectSource { get; set; }

        [DataMember]
        [ProtoMember(111)]
        public string Code { get; set; }

        /// <summary>
        /// Initialized to an empty dictionary keyed by Guid, so code building a model can add
        /// entries without a null check.
        /// </summary>
        [DataMember]
        [ProtoMember(112)]
        public Dictionary<Guid, string> UserColumnValues { get; set; } = new Dictionary<Guid, string>();
    }

    /// <summary>
    /// Concrete resource with rate, tax, supplier and currency data. Its fields use tags 1 to 12
    /// inside the subtype message that ResourceReInsertModel's include tag 10001 selects.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BaseResourceReInsert", Namespace = "http://calretec.com.au/ExpertEstimation")]
    [ProtoContract]
    public class BaseResourceReInsertModel : ResourceReInsertModel
    {
        [DataMember]
        [ProtoMember(1)]
        public decimal BaseRate { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal? SellRate { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal RateAdjustment { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal TaxImpost { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal AppliedFactor { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string Supplier { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Two separate conversion factors are carried, one for each direction. Nothing in this
        /// type derives one from the other.
        /// </summary>
        [DataMember]
        [ProtoMember(8)]
        public decimal BaseCurrencyToCurrency { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public decimal CurrencyToBaseCurrency { get; set; }

        [DataMember]
        [ProtoMember(10)]
        public Guid? ResourceTemplateId { get; set; }

        /// <summary>
        /// Defaults to an empty array. OverwriteList makes an incoming list replace it rather than
        /// append to it.
        /// </summary>
        [DataMember]
        [ProtoMember(11, OverwriteList = true)]
        public ResourceUnitPerUnitReInsertModel[] ResourceUnitsPerUnit { get; set; } = Array.Empty<ResourceUnitPerUnitReInsertModel>();

        /// <summary>
        /// The same empty-default and replace-on-read rules apply to the carbon profile
        /// allocations, which reuse the resource DTO type.
        /// </summary>
        [DataMember]
        [ProtoMember(12, OverwriteList = true)]
        public CarbonProfileAllocationDto[] CarbonProfileAllocations { get; set; } = Array.Empty<CarbonProfileAllocationDto>();
    }

    /// <summary>
    /// One alternative unit for a resource, with a decimal multiplier and a free comment, used in
    /// ResourceUnitsPerUnit.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ResourceUnitPerUnitReInsert", Namespace = "http://calretec.com.au/ExpertEstimation")]
    [ProtoContract]
    public class ResourceUnitPerUnitReInsertModel
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Unit { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal UnitMultiplier { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Comment { get; set; }
    }

    /// <summary>
    /// Group resource selected by include tag 10002. Its fields use tags 1 to 4 in their own nested
    /// message.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GroupResourceReInsert", Namespace = "http://calretec.com.au/ExpertEstimation")]
    [ProtoContract]
    public class GroupResourceReInsertModel : ResourceReInsertModel
    {
        [DataMember]
        [ProtoMember(1)]
        public decimal BaseQuantity { get; set; }

        /// <summary>
        /// A nested estimate with no initializer, so it is null unless set.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public CostEstimateReInsertModel CostEstimate { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public DurationPeriodLength DurationType { get; set; }

        /// <summary>
        /// Nullable, so a group can carry a duration type with no duration value.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public decimal? Duration { get; set; }
    }

    /// <summary>
    /// Not part of the resource hierarchy. It is a separate contract whose only link to cost
    /// schedules is a list of ids.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://calretec.com.au/ExpertEstimation", Name = "SpreadGroupReInsert")]
    [ProtoBuf.ProtoContractAttribute]
    public class SpreadGroupReInsertModel
    {
        [DataMember()]
        [ProtoBuf.ProtoMemberAttribute(1)]
        public System.Guid Id { get; set; }

        [DataMember()]
        [ProtoBuf.ProtoMemberAttribute(2)]
        public string Name { get; set; }

        [DataMember()]
        [ProtoBuf.ProtoMemberAttribute(3)]
        public string Description { get; set; }

        [DataMember()]
        [ProtoBuf.ProtoMemberAttribute(4)]
        public string Unit { get; set; }

        /// <summary>
        /// Starts empty. OverwriteList makes deserialized ids replace the default instead of adding
        /// to it.
        /// </summary>
        [DataMember()]
        [ProtoBuf.ProtoMemberAttribute(5, OverwriteList = true)]
        public System.Guid[] AssignedDirectCostScheduleIds { get; set; } = Array.Empty<System.Guid>();
    }
}
