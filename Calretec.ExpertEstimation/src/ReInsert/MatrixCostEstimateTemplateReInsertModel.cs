/*
 * Pairs a named quantity with a cost estimate so that a matrix can store the templates its items
 * point to.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract(Name = "MatrixReInsert", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	public class MatrixCostEstimateTemplateReInsertModel
	{
		/// <summary>
		/// MatrixItemReInsertModel.MatrixCostEstimateTemplateId holds this value to pick its
		/// template.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public Guid Id { get; set; }

		[DataMember]
		[ProtoMember(2)]
		public string Name { get; set; }

		[DataMember]
		[ProtoMember(3)]
		public decimal Quantity { get; set; }

		[DataMember]
		[ProtoMember(4)]
		public CostEstimateReInsertModel CostEstimate { get; set; }
	}
}
