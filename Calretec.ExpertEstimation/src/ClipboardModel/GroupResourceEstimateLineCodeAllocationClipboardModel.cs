/*
 * Code allocation aimed at an estimate line inside a group resource, located by the group resource
 * id and the line id in fields 4 and 5.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [Serializable]
	[DataContract]
	[ProtoContract]
	public class GroupResourceEstimateLineCodeAllocationClipboardModel : CodeAllocationClipboardModel
	{
		[ProtoMember(4)]
		[DataMember]
		public Guid GroupResourceId { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public Guid CostEstimateLineId { get; set; }
	}
}
