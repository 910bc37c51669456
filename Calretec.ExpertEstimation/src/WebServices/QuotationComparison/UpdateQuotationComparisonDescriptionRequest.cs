/*
 * Batch request carrying a list of description update DTOs for quotation comparisons.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{

	[DataContract]
	[ProtoContract]
	public class UpdateQuotationComparisonDescriptionRequest : IRequest
	{
		/// <summary>
		/// The empty default keeps the list non-null when protobuf-net decodes a message without
		/// entries.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public List<UpdateDescriptionRequestDto> Requests { get; set; } = new();
	}
}
