/*
 * Request carrying a folder Guid, a list of project Guids and a map from Guid to optional Guid,
 * each tagged for protobuf-net.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class UpdateProjectsUseOfFolderRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// This is tag 2 even though it is declared first; protobuf-net matches fields by tag, not
		/// by declaration order, so these numbers must stay as they are.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public Guid FolderId { get; set; }


		[DataMember]
		[ProtoMember(1)]
		public System.Collections.Generic.List<Guid> ProjectIds { get; set; } = new System.Collections.Generic.List<Guid>();

		/// <summary>
		/// The values are nullable, so a key can map to null; the map starts empty rather than
		/// null.
		/// </summary>
		[DataMember]
		[ProtoMember(3)]
		public System.Collections.Generic.Dictionary<Guid, Guid?> ProjectLockIds { get; set; } = new System.Collections.Generic.Dictionary<Guid, Guid?>();
	}
}
