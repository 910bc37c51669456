/*
 * Request holding only the Guid of a project, as protobuf tag 1; an unset value reads as
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class GetArchivedProjectDataRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid ProjectId { get; set; }
	}
}
