/*
 * Full matrix payload that extends MatrixDto with the owning ProjectId and four lists: attributes,
 * defines, items and cost estimate templates. It is marked [Serializable] as well as for
 * protobuf-net and DataContract. Every list starts empty, and OverwriteList makes deserialization
 * replace each list rather than append to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
	[Serializable]
	[ProtoContract]
	[DataContract]
	public class MatrixWithItemsDto : MatrixDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ProjectId { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public List<MatrixAttributeMetadataDto> Attributes { get; set; } = new List<MatrixAttributeMetadataDto>();

		[ProtoMember(3, OverwriteList = true)]
		[DataMember]
		public List<MatrixDefineDto> Defines { get; set; } = new List<MatrixDefineDto>();

		[ProtoMember(4, OverwriteList = true)]
		[DataMember]
		public List<MatrixItemDto> Items { get; set; } = new List<MatrixItemDto>();

		[ProtoMember(5, OverwriteList = true)]
		[DataMember]
		public List<MatrixCostEstimateTemplateDto> Templates { get; set; } = new List<MatrixCostEstimateTemplateDto>();
	}
}
