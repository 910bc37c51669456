/*
 * Request carrying a single CreateProjectDto as protobuf tag 1 and as a DataContract member.
 */
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Project;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class CreateNewExpertProjectProjectRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// This is a reference type with no initializer, so it is null unless the caller sets it.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public CreateProjectDto ProjectDto { get; set; }
	}
}
