/*
 * A code with its id, name, description, parent id and lookup value, plus one list for each kind
 * of allocation, each typed to its concrete allocation subclass. The constructor creates six of
 * the lists, and initializers create the two matrix lists, so a newly constructed instance has no
 * null lists. Protobuf-net writes nothing for an empty list, so an empty list reads back as
 * whatever empty list the constructor made.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using ProtoBuf;
    using System.Diagnostics.CodeAnalysis;

    [Serializable]
	[ProtoContract]
	[DataContract]
	public class CodeClipboardModel : IAmAClipboardModel
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Name { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Stored as a plain Guid, not a nullable one, so every code carries some parent value.
		/// </summary>
		[ProtoMember(4)]
		[DataMember]
		public Guid ParentId { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public List<DirectCostItemCodeAllocationClipboardModel> DirectCostItemAllocations { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public List<DirectCostEstimateLineCodeAllocationClipboardModel> DirectCostEstimateLineAllocations { get; set; }

		[ProtoMember(7)]
		[DataMember]
		public List<OverheadCostItemCodeAllocationClipboardModel> OverheadCostItemAllocations { get; set; }

		[ProtoMember(8)]
		[DataMember]
		public List<OverheadCostEstimateLineCodeAllocationClipboardModel> OverheadCostEstimateLineAllocations { get; set; }

		[ProtoMember(9)]
		[DataMember]
		public List<ResourceCodeAllocationClipboardModel> ResourceAllocations { get; set; }

		[ProtoMember(10)]
		[DataMember]
		public List<GroupResourceEstimateLineCodeAllocationClipboardModel> GroupResourceEstimateLineAllocations 
		{ get; set; }

		/// <summary>
		/// Field 11 sits between the list fields; each number must stay fixed once data has been
		/// written with it.
		/// </summary>
		[ProtoMember(11)]
		[DataMember]
		public string LookupValue { get; set; }

		/// <summary>
		/// MatrixTemplateAllocationsClipboardModel is registered as a CodeAllocationClipboardModel
		/// subtype under tag 1008, so this list holds allocations too.
		/// </summary>
		[ProtoMember(12)]
		[DataMember]
		public List<MatrixTemplateAllocationsClipboardModel> 
			MatrixTemplateAllocations { get; set; } = new List<MatrixTemplateAllocationsClipboardModel>();

		[ProtoMember(13)]
		[DataMember]
		public List<MatrixCostEstimateTemplateLineCodeAllocationClipboardModel> 
			MatrixTemplateCostEstimateLineAllocations { get; set; } = new List<MatrixCostEstimateTemplateLineCodeAllocationClipboardModel>();

		/// <summary>
		/// DataContractSerializer creates objects without running constructors or initializers, so
		/// under it these lists stay null unless the data supplies them.
		/// </summary>
		public CodeClipboardModel()
		{
			this.DirectCostItemAllocations = new List<DirectCostItemCodeAllocationClipboardModel>();
			this.DirectCostEstimateLineAllocations = new List<DirectCostEstimateLineCodeAllocationClipboardModel>();
			this.OverheadCostItemAllocations = new List<OverheadCostItemCodeAllocationClipboardModel>();
			this.OverheadCostEstimateLineAllocations = new List<OverheadCostEstimateLineCodeAllocationClipboardModel>();
			this.ResourceAllocations = new List<ResourceCodeAllocationClipboardModel>();
			this.GroupResourceEstimateLineAllocations
				= new List<GroupResourceEstimateLineCodeAllocationClipboardModel>();
		}
	}
}
