/*
 * Wraps an array of matrix item sell rates in a serializable object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos
{
	[DataContract]
	[ProtoContract]
	public sealed class MatrixItemSellRatesDto
	{
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public MatrixItemSellRateDto[] MatrixItemSellRates { get; private set; } = new MatrixItemSellRateDto[] { };

		public MatrixItemSellRatesDto()
		{
		}

		/// <summary>
		/// ToArray takes a snapshot of the sequence, so a lazy source is enumerated once here. A
		/// null argument throws ArgumentNullException.
		/// </summary>
		public MatrixItemSellRatesDto(IEnumerable<MatrixItemSellRateDto> matrixItemSellRates)
		{
			MatrixItemSellRates = matrixItemSellRates.ToArray();
		}
	}
}
