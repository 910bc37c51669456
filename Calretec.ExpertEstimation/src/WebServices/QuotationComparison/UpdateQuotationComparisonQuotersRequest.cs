/*
 * Request wrapping one quoters update DTO for a quotation comparison.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
	[DataContract]
	[ProtoContract]
	public class UpdateQuotationComparisonQuotersRequest : IRequest
	{
		/// <summary>
		/// This stays null unless the caller assigns it, because no default is created.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public UpdateQuotationComparisonQuotersDto Quoters { get; set; }
	}
}
