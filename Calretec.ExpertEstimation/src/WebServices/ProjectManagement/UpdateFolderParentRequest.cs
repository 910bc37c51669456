/*
 * Request pairing a folder Guid with a new parent folder Guid on tags 1 and 2; both are
 * non-nullable, so unset values read as Guid.Empty.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class UpdateFolderParentRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid FolderId { get; set; }

		[DataMember]
		[ProtoMember(2)]
		public Guid NewParentFolderId { get; set; }
	}
}
