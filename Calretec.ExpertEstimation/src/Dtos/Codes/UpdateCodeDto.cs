/*
 * Extends CodeDto with a CodeFields value; protobuf-net numbers this subclass's tags separately
 * from CodeDto's.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[DataContract]
	[ProtoContract]
	public class UpdateCodeDto : CodeDto
	{
		[DataMember]
		[ProtoMember(1)]
		public CodeFields Fields { get; set; }
	}
}
