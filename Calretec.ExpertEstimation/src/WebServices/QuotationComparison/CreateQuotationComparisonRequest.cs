/*
 * Empty request that asks for a quotation comparison to be created and carries no fields.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
	/// <summary>
	/// Having no members, it encodes as an empty message under both serializers.
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class CreateQuotationComparisonRequest : IRequest
	{
		
	}
}
