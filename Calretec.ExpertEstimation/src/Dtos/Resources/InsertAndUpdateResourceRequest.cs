using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	/// <summary>
	/// The only constructor needs arguments and none is parameterless, so protobuf-net is told to
	/// skip the constructor when it creates instances.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	[DataContract]
	public class InsertAndUpdateResourceRequest
	{
		public InsertAndUpdateResourceRequest(int lineNumber, Guid id)
		{
			LineNumber = lineNumber;
			// Only Id is set on the nested update request; every other field keeps its default.
			UpdateRequest = new UpdateResourceRequest
			{
				Id = id
			};
		}

		[ProtoMember(1)]
		[DataMember]
		public int LineNumber { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public UpdateResourceRequest UpdateRequest { get; set; }
	}
}
