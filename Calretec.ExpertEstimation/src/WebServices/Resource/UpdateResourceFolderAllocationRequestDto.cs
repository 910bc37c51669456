/*
 * Carries an item Id, a folder Id, a folder path string and a ResourceType. The DTO does not check
 * that FolderId and FolderPath describe the same folder.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
	[DataContract]
    public class UpdateResourceFolderAllocationRequestDto
    {
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid FolderId { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string FolderPath { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public ResourceType ResourceType { get; set; }
    }
}
