/*
 * Holds whether one quoter in one quotation comparison is confirmed, with all three values set
 * once in the constructor and exposed only through get-only properties.
 */
#region Using Directives

using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context
{
	public class QuoterConfirmedUpdatedDetails
	{
		public QuoterConfirmedUpdatedDetails(Guid quotationComparisonId, Guid quoterId, bool quoterConfirmed)
		{
			QuotationComparisonId = quotationComparisonId;
			QuoterId = quoterId;
			QuoterConfirmed = quoterConfirmed;
		}

		public Guid QuotationComparisonId { get; }
		public Guid QuoterId { get; }
		public bool QuoterConfirmed { get; }
	}
}
