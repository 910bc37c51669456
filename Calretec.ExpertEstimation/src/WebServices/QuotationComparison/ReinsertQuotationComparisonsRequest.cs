/*
 * Request carrying a list of quotation comparison reinsert models. It can be serialized by both
 * DataContractSerializer and protobuf-net.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{

	[DataContract]
	[ProtoContract]
	public class ReinsertQuotationComparisonsRequest : IRequest 
	{

		/// <summary>
		/// The empty default means a protobuf-decoded request with no items yields an empty list,
		/// not null.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public List<QuotationComparisonReinsertModel> ComparisonsToReinsert { get; set; } = new();
	}
}
