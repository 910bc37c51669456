/*
 * Abstract base for code allocations, holding the code id, allocation type and percentage as
 * protobuf fields 1 to 3. ProtoInclude registers each concrete subtype under tags 1001 to 1008.
 * This lets protobuf-net restore the right subtype when reading through a base reference. Subtypes
 * number their own fields from 4, which is safe because each subtype's fields are written in their
 * own nested message.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Runtime.Serialization;

    using Calretec.ExpertEstimation.Enums;

    using ProtoBuf;

    /// <summary>
    /// A new subtype needs its own unused ProtoInclude tag, and renumbering an existing tag stops
    /// older serialized data from reading back as that subtype.
    /// </summary>
    [Serializable]
	[DataContract]
	[ProtoContract]
	[ProtoInclude(1001, typeof(DirectCostItemCodeAllocationClipboardModel))]
	[ProtoInclude(1002, typeof(DirectCostEstimateLineCodeAllocationClipboardModel))]
	[ProtoInclude(1003, typeof(OverheadCostItemCodeAllocationClipboardModel))]
	[ProtoInclude(1004, typeof(OverheadCostEstimateLineCodeAllocationClipboardModel))]
	[ProtoInclude(1005, typeof(ResourceCodeAllocationClipboardModel))]
	[ProtoInclude(1006, typeof(GroupResourceEstimateLineCodeAllocationClipboardModel))]
	[ProtoInclude(1007, typeof(MatrixCostEstimateTemplateLineCodeAllocationClipboardModel))]
	[ProtoInclude(1008, typeof(MatrixTemplateAllocationsClipboardModel))]
	public abstract class CodeAllocationClipboardModel : IAmAClipboardModel
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public CodeAllocationType Type { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal Percent { get; set; }
	}
}
