/*
 * Request carrying several byte blobs, an optional user Guid and folder Guid, a second byte
 * payload and two flags, all tagged for protobuf-net and DataContract.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class ImportProjectIntoFolderRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// A jagged array in which each inner byte array is one separate blob; the outer array
		/// defaults to empty, so a request with no blobs is not null.
		/// </summary>
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public byte[][] Data { get; set; } = Array.Empty<byte[]>();

		/// <summary>
		/// Nullable, so null travels as an absent field rather than as Guid.Empty.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public Guid? UserId { get; set; }

		[DataMember]
		[ProtoMember(3, OverwriteList = true)]
		public byte[] AccessPayLoad { get; set; } = Array.Empty<byte>();

		[DataMember]
		[ProtoMember(4)]
		public Guid? FolderId { get; set; }

		[DataMember]
		[ProtoMember(5)]
		public bool CleanProjectId { get; set; }

		[DataMember]
		[ProtoMember(6)]
		public bool RehydrateOnImport { get; set; }
	}
}
