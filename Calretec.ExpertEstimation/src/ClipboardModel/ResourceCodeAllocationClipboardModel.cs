/*
 * Code allocation aimed at a single resource, adding only the resource id as field 4 after the
 * base's three fields.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [Serializable]
	[DataContract]
	[ProtoContract]
	public class ResourceCodeAllocationClipboardModel : CodeAllocationClipboardModel
	{
		[ProtoMember(4)]
		[DataMember]
		public Guid ResourceId { get; set; }
	}
}
