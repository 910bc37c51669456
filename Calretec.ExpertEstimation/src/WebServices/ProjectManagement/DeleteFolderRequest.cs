/*
 * Request holding the single Guid of the folder to delete, as protobuf tag 1.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class DeleteFolderRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// Reads as Guid.Empty if the sender leaves it unset.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public Guid FolderId { get; set; }
	}
}
