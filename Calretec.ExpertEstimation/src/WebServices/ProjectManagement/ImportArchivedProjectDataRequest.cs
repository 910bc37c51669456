/*
 * Request pairing a project Guid with an archived data blob sent as raw bytes.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class ImportArchivedProjectDataRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid ProjectId { get; set; }

		/// <summary>
		/// Defaults to an empty array, and OverwriteList makes the received bytes replace that
		/// array rather than adding to it.
		/// </summary>
		[DataMember]
		[ProtoMember(2, OverwriteList = true)]
		public byte[] ArchivedProjectData { get; set; } = Array.Empty<byte>();
	}
}
