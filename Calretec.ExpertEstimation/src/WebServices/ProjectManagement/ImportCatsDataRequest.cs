/*
 * Request carrying two raw byte blobs and a folder Guid, on protobuf tags 1 to 3.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class ImportCatsDataRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// Both blobs default to empty arrays and use OverwriteList, so each received field
		/// replaces its default rather than adding to it.
		/// </summary>
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public byte[] CatsDcDataImportModel { get; set; } = Array.Empty<byte>();

		[DataMember]
		[ProtoMember(2, OverwriteList = true)]
		public byte[] CatsOhDataImportModel { get; set; } = Array.Empty<byte>();

		[DataMember]
		[ProtoMember(3)]
		public Guid FolderId { get; set; }
	}
}
