/*
 * Describes one attribute of a matrix: its identity, label, type and position among the matrix's
 * attributes.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract(Name = "MatrixReInsert", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	public class MatrixAttributeReInsertModel
	{
		/// <summary>
		/// This Id is the key used in MatrixItemReInsertModel.Attributes, where each item's
		/// attribute values are looked up against it.
		/// </summary>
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
		public MatrixAttributeType AttributeType { get; set; }
		[DataMember]
		[ProtoMember(5)]
		public int SortOrder { get; set; }
	}
}
