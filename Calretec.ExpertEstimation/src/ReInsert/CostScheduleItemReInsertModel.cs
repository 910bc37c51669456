/*
 * Holds the shared fields of a cost schedule item in a form that both DataContractSerializer and
 * protobuf-net can write and read. The abstract base is never written on its own. ProtoInclude
 * tags 10001 and 10002 tell protobuf-net which concrete subtype follows, direct or overhead, and
 * each subtype writes its own fields in a nested scope. The nested cost estimate, the formatting
 * values and the allocation and user-column maps travel with the item.
 */
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ReInsert
{
	/// <summary>
	/// My goal of creating this abstraction is to allow us to reinsert new items into the core data model between versions.
	/// </summary>
	[DataContract(Name = "CostSheduleItemReInsert", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	[ProtoInclude(10001, typeof(DirectCostScheduleItemReInsertModel))]
	[ProtoInclude(10002, typeof(OverheadCostScheduleItemReInsertModel))]
	public abstract class CostScheduleItemReInsertModel : ReInsertModel
	{
		/// <summary>
		/// Tags 101 to 136 identify these properties in protobuf data. Changing a tag's number or
		/// type would make data written earlier read into the wrong property or fail to read.
		/// </summary>
		[DataMember]
		[ProtoMember(101)]
		public System.Guid Id
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(102)]
		public int LineNumber
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(103)]
		public string ItemNumber
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(104)]
		public string Description
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(105)]
		public string Formula
		{
			get;
			set;
		}
		/// <summary>
		/// Quantity and EstimateQuantity are nullable, so an absent value stays distinct from zero
		/// through both serializers.
		/// </summary>
		[DataMember]
		[ProtoMember(106)]
		public System.Nullable<decimal> Quantity
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(107)]
		public System.Nullable<decimal> EstimateQuantity
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(108)]
		public System.Nullable<System.Guid> ResourceId
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(109)]
		public string Unit
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(110)]
		public bool ExcludedFromProject
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(111)]
		public CostScheduleItemType ItemType
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(112)]
		public CostScheduleItemState ItemState
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(113)]
		public System.Nullable<decimal> LockedSellRate
		{
			get;
			set;
		}
		/// <summary>
		/// The nested estimate is written as part of this item. When it is null, protobuf-net
		/// writes nothing for tag 114.
		/// </summary>
		[DataMember]
		[ProtoMember(114)]
		public CostEstimateReInsertModel CostEstimate
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(115)]
		public CostScheduleItemMode Mode
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(116)]
		public System.Guid ParentId
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(117)]
		public CostScheduleItemWeighting ItemWeighting
		{
			get;
			set;
		}
		[DataMember]
		[ProtoMember(118)]
		public System.Nullable<decimal> TotalPercentageAllocated
		{
			get;
			set;
		}
		/// <summary>
		/// The empty-dictionary initializers give protobuf-net a map to fill.
		/// DataContractSerializer does not run constructors or initializers, so these maps can
		/// still be null after a DataContract read.
		/// </summary>
		[DataMember]
		[ProtoMember(119)]
		public Dictionary<Guid, decimal?> DirectCostScheduleAllocations { get; set; } = new Dictionary<Guid, decimal?>();
		[DataMember]
		[ProtoMember(120)]
		public Dictionary<Guid, string> UserColumnValues { get; set; } = new Dictionary<Guid, string>();
		[DataMember]
		[ProtoMember(121)]
		public decimal? AnticipatedValue { get; set; }
		[DataMember]
		[ProtoMember(122)]
		public decimal? AnticipatedRate { get; set; }
		[DataMember]
		[ProtoMember(123)]
		public decimal? AnticipatedTotal { get; set; }
		[DataMember]
		[ProtoMember(124)]
		public AnticipatedValueType AnticipatedValueType { get; set; }
		[DataMember]
		[ProtoMember(125)]
		public SerializableColor Highlight { get; set; }
		[DataMember]
		[ProtoMember(126)]
		public bool Underline { get; set; }
		[DataMember]
		[ProtoMember(127)]
		public bool Italics { get; set; }
		[DataMember]
		[ProtoMember(128)]
		public bool Bold { get; set; }
		[DataMember]
		[ProtoMember(129)]
		public ApplyMarginToItemType ApplyToItemType { get; set; }
		[DataMember]
		[ProtoMember(130)]
		public MarginType MarginType { get; set; }
		[DataMember]
		[ProtoMember(131)]
		public decimal MarginValue { get; set; }
		[DataMember]
		[ProtoMember(132)]
		public DurationPeriodLength DurationType { get; set; }
		[DataMember]
		[ProtoMember(133)]
		public decimal? Duration { get; set; }
		[DataMember]
		[ProtoMember(134)]
		public bool HasPreceedingPageBreak { get; set; }
		/// <summary>
		/// With OverwriteList, protobuf-net replaces the initial empty array rather than appending
		/// to it. A payload with no ids leaves Array.Empty in place.
		/// </summary>
		[DataMember]
		[ProtoMember(135, OverwriteList = true)]
		public System.Guid[] LinkedItemNoteIds { get; set; } = Array.Empty<Guid>();
		[DataMember]
		[ProtoMember(136)]
		public string SpreadGroupName { get; set; }
	}
}
