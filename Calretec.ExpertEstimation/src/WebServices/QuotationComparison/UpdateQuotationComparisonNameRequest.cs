/*
 * Request wrapping a single name update DTO for a quotation comparison.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{

	[DataContract]
	[ProtoContract]
	public class UpdateQuotationComparisonNameRequest : IRequest
	{
		/// <summary>
		/// There is no initializer, so this is null unless the sender sets it.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public UpdateNameRequestDto Request { get; set; }
	}
}
