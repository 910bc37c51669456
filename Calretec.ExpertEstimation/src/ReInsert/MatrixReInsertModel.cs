/*
 * Gathers a whole matrix for reinsertion: header fields plus arrays of attributes, defines, cost
 * estimate templates and items. Items refer to attributes and templates only by Guid, so these
 * arrays must travel together for those references to resolve.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract(Name = "MatrixReInsert", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	public class MatrixReInsertModel
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid Id { get; set; }
		[DataMember]
		[ProtoMember(2)]
		public string Name { get; set; }
		[DataMember]
		[ProtoMember(3)]
		public string Description { get; set; }
		[DataMember]
		[ProtoMember(4)]
		public string Unit { get; set; }
		[DataMember]
		[ProtoMember(5)]
		public decimal DefaultQuantity { get; set; }
		/// <summary>
		/// With OverwriteList, protobuf-net replaces the empty default array rather than appending
		/// to it. An absent list therefore leaves an empty array, not null, after a protobuf-net
		/// read.
		/// </summary>
		[DataMember]
		[ProtoMember(6, OverwriteList = true)]
		public MatrixAttributeReInsertModel[] Attributes { get; set; } = Array.Empty<MatrixAttributeReInsertModel>();
		[DataMember]
		[ProtoMember(7, OverwriteList = true)]
		public MatrixDefineReInsertModel[] Defines { get; set; } = Array.Empty<MatrixDefineReInsertModel>();
		[DataMember]
		[ProtoMember(8, OverwriteList = true)]
		public MatrixCostEstimateTemplateReInsertModel[] CostEstimateTemplates { get; set; } = Array.Empty<MatrixCostEstimateTemplateReInsertModel>();
		[DataMember]
		[ProtoMember(9, OverwriteList = true)]
		public MatrixItemReInsertModel[] Items { get; set; } = Array.Empty<MatrixItemReInsertModel>();

	}
}
