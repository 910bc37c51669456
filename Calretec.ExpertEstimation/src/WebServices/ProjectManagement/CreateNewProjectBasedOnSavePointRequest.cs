/*
 * Request identifying a project and one of its save points by Guid, plus a flag for whether
 * earlier save points are included.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class CreateNewProjectBasedOnSavePointRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid ProjectId { get; set; }

		[DataMember]
		[ProtoMember(2)]
		public Guid ProjectSavePointId { get; set; }

		/// <summary>
		/// Defaults to false, and protobuf-net leaves a false bool off the wire by default.
		/// </summary>
		[DataMember]
		[ProtoMember(3)]
		public bool IncludePreviousSavePoints { get; set; }
	}
}
