/*
 * Records one entry of a matrix: a name, integer Vertical and Horizontal positions, the cost
 * estimate template it uses and its attribute values.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract(Name = "MatrixReInsert", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	public class MatrixItemReInsertModel
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid Id { get; set; }
		[DataMember]
		[ProtoMember(2)]
		public string MatrixItemName { get; set; }
		/// <summary>
		/// Vertical and Horizontal are plain integers, and this class applies no range check to
		/// them.
		/// </summary>
		[DataMember]
		[ProtoMember(3)]
		public int Vertical { get; set; }
		[DataMember]
		[ProtoMember(4)]
		public int Horizontal { get; set; }
		/// <summary>
		/// Refers by Guid to a MatrixCostEstimateTemplateReInsertModel.Id. Nothing here checks that
		/// such a template exists.
		/// </summary>
		[DataMember]
		[ProtoMember(5)]
		public Guid MatrixCostEstimateTemplateId { get; set; }
		/// <summary>
		/// The Guid here relates directly to the attribute ID in the Matrix Attributes
		/// </summary>
		[DataMember]
		[ProtoMember(6)]
		public Dictionary<Guid, decimal> Attributes { get; set; } = new Dictionary<Guid, decimal>();
	}
}
