/*
 * Response mapping each asked project id to its archived flag. It also overrides the error and
 * info lists of ResponseBase under protobuf tags 1000 and 1001.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Project
{
	/// <summary>
	/// The archived flag of each asked project, by project id.
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class CheckIfProjectsAreArchivedResponse : ResponseBase
	{
		/// <summary>
		/// Starts empty, so indexing by an id that was never filled in throws rather than returning
		/// false.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public Dictionary<Guid, bool> IsArchivedByProjectId { get; set; } = new Dictionary<Guid, bool>();

		[DataMember]
		[ProtoMember(1000)]
		public override List<Dtos.ResponseMessage> ErrorMessages { get; set; } = new List<Dtos.ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Dtos.ResponseMessage>();
	}
}
