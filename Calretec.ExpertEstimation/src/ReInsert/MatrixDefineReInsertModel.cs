/*
 * Stores one named numeric define of a matrix with its description and sort position.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract(Name = "MatrixReInsert", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	public class MatrixDefineReInsertModel
	{
		[DataMember]
		[ProtoMember(1)]
		public string Name { get; set; }

		[DataMember]
		[ProtoMember(2)]
		public string Description { get; set; }

		/// <summary>
		/// Value is not nullable, so a define that was never set reads back as zero.
		/// </summary>
		[DataMember]
		[ProtoMember(3)]
		public decimal Value { get; set; }
		
		[DataMember]
		[ProtoMember(4)]
		public int SortOrder { get; set; }
	}
}
