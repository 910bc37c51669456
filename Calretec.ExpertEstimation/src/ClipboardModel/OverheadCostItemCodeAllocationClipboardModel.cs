/*
 * Code allocation aimed at a whole overhead cost schedule item, adding only the item id as field 4
 * after the base's three fields.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [Serializable]
	[ProtoContract]
	[DataContract]
	public class OverheadCostItemCodeAllocationClipboardModel : CodeAllocationClipboardModel
	{
		[ProtoMember(4)]
		[DataMember]
		public Guid CostScheduleItemId { get; set; }
	}
}
