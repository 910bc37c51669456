/*
 * Wraps a string-keyed map of matrix item calculation results in a serializable object.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos
{
	[DataContract]
	[ProtoContract]
	public sealed class MatrixItemCalculationResultsDto
	{
		/// <summary>
		/// This is a public field rather than a property. Both serializers pick it up through the
		/// member attributes, and OverwriteList replaces the initializer's dictionary when reading.
		/// </summary>
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public Dictionary<string, MatrixItemCalculationResultDto> MatrixItemCalculationResults = new Dictionary<string, MatrixItemCalculationResultDto>();

		public MatrixItemCalculationResultsDto()
		{
		}

		public MatrixItemCalculationResultsDto(Dictionary<string, MatrixItemCalculationResultDto> matrixItemCalculationResults)
		{
			MatrixItemCalculationResults = matrixItemCalculationResults;
		}
	}
}
