/*
 * Wraps a map from attribute id to attribute type in a serializable object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos
{
	[DataContract]
	[ProtoContract]
	public sealed class MatrixAttributeTypesByIdDto
	{
		/// <summary>
		/// On protobuf-net reads, OverwriteList replaces the initializer's empty dictionary.
		/// </summary>
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, MatrixAttributeType> AttributeTypesById { get; set; } = new Dictionary<Guid, MatrixAttributeType>();

		public MatrixAttributeTypesByIdDto()
		{
		}

		/// <summary>
		/// Stores the given dictionary by reference, and a null argument leaves AttributeTypesById
		/// null.
		/// </summary>
		public MatrixAttributeTypesByIdDto(Dictionary<Guid, MatrixAttributeType> attributeTypesById)
		{
			AttributeTypesById = attributeTypesById;
		}
	}
}
