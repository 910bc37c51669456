/*
 * Code allocation aimed at a single estimate line of a direct cost schedule item, located by both
 * the item id and the line id in fields 4 and 5.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [Serializable]
	[ProtoContract]
	[DataContract]
	public class DirectCostEstimateLineCodeAllocationClipboardModel : CodeAllocationClipboardModel
	{
		[ProtoMember(4)]
		[DataMember]
		public Guid CostScheduleItemId { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public Guid CostEstimateLineId { get; set; }
	}
}
