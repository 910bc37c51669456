/*
 * Request carrying an array of byte blobs, an optional user Guid, a byte payload and an optional
 * folder Guid.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class ImportProjectRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// The outer array starts empty, and OverwriteList makes the received set of blobs replace
		/// it.
		/// </summary>
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public byte[][] Data { get; set; } = Array.Empty<byte[]>();

		[DataMember]
		[ProtoMember(2)]
		public Guid? UserId { get; set; }

		[DataMember]
		[ProtoMember(3)]
		public byte[] AccessPayLoad { get; set; } = Array.Empty<byte>();

		/// <summary>
		/// Nullable, so a missing folder is null rather than Guid.Empty.
		/// </summary>
		[DataMember]
		[ProtoMember(4)]
		public Guid? FolderId { get; set; }
	}
}
