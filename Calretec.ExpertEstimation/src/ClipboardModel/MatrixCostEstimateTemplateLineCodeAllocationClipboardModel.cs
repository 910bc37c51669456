/*
 * Code allocation aimed at one estimate line of a matrix cost estimate template. Three ids in
 * fields 4 to 6 locate it: the matrix id, the template id and the line id.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [Serializable]
	[DataContract]
	[ProtoContract]
	public class MatrixCostEstimateTemplateLineCodeAllocationClipboardModel : CodeAllocationClipboardModel
	{
		[ProtoMember(4)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public Guid MatrixCostEstimateTemplateId { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public Guid CostEstimateLineId { get; set; }
	}
}
