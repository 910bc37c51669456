/*
 * Request carrying the name of a new folder and the Guid of the folder it goes under.
 */
using System;

using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class CreateNewFolderRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid ParentFolder { get; set; }

		/// <summary>
		/// No default is given, so this is null unless set.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public string FolderName { get; set; }
	}
}
