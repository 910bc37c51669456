/*
 * Request to export one project by Guid, with an optional user Guid and three flags that control
 * what the export includes.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class ExportProjectRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid Id { get; set; }

		/// <summary>
		/// Nullable, so a missing user is null rather than Guid.Empty, and protobuf-net omits it
		/// from the wire.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public Guid? UserId { get; set; }

		[DataMember]
		[ProtoMember(3)]
		public bool ExportId { get; set; }

		[DataMember]
		[ProtoMember(4)]
		public bool WithAttachments { get; set; }

		[DataMember]
		[ProtoMember(5)]
		public bool WithProjectSavePoints { get; set; }
	}
}
