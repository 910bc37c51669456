/*
 * Request carrying one CreateProjectDto, serialized as protobuf tag 1 and as a DataContract
 * member.
 */
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class CreateNewProjectRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// No initializer is given, so this stays null unless assigned.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public CreateProjectDto ProjectDto { get; set; }
	}
}
