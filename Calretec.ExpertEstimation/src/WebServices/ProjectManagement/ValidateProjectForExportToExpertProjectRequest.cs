/*
 * Request holding a project Guid and an optional code set Guid, on protobuf tags 1 and 2.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class ValidateProjectForExportToExpertProjectRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid ProjectId { get; set; }
		/// <summary>
		/// Nullable, so it can be left out, and null travels as an absent field.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public Guid? CodeSetId { get; set; }
	}
}
