/*
 * Request carrying a list of project Guids under protobuf tag 1.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class DeleteProjectsRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// Starts empty, so a request sent with no ids deserializes to an empty list rather than to
		/// null.
		/// </summary>
		[DataMember]
		[ProtoMember(1)] 
		public System.Collections.Generic.List<Guid> ProjectIds { get; set; } = new System.Collections.Generic.List<Guid>();
	}
}
