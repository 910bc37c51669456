/*
 * Abstract base for responses that report a created project's Guid; protobuf-net learns about its
 * five subtypes through the ProtoInclude tags 1 to 5.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	[ProtoInclude(1, typeof(CreateNewExpertProjectResponse))]
	[ProtoInclude(2, typeof(CreateNewProjectBasedOnResponse))]
	[ProtoInclude(3, typeof(CreateNewProjectBasedOnSavePointResponse))]
	[ProtoInclude(4, typeof(CreateNewProjectResponse))]
	[ProtoInclude(5, typeof(CreateProjectAsACopyResponse))]
	public abstract class ProjectCreatedResponseBase : ResponseBase
	{
		/// <summary>
		/// Tag 100 sits apart from the ProtoInclude tags 1 to 5, which share this type's field
		/// numbers and must not collide with it.
		/// </summary>
		[DataMember]
		[ProtoMember(100)]
		public Guid ProjectId { get; set; }
	}
}
