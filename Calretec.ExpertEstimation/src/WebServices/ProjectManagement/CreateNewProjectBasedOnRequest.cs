/*
 * Request pairing a CreateProjectDto with a user Guid, on protobuf tags 1 and 2.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class CreateNewProjectBasedOnRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public CreateProjectDto ProjectDto { get; set; }

		/// <summary>
		/// A plain Guid rather than a nullable one, so an unset value reads as Guid.Empty instead
		/// of absent.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public Guid UserId { get; set; }
	}
}
