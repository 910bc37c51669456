/*
 * Request pairing a folder Guid with a new name string, on protobuf tags 1 and 2.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class UpdateFolderNameRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid FolderId { get; set; }

		/// <summary>
		/// No default is given, so this is null unless set.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public string Name { get; set; }
	}
}
