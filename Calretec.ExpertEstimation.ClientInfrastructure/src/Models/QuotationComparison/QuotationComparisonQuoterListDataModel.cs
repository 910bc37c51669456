/*
 * Keeps the quoters of a quotation comparison and routes incoming result DTOs to the matching
 * quoter by id.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Quotations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;

public class QuotationComparisonQuoterListDataModel
{
	public List<QuotationComparisonQuoterDataModel> Quoters { get; } = new();

	public QuotationComparisonQuoterListDataModel( QuotationComparisonQuoterDataModel[] quoters )
	{
		// AddRange copies the array's elements into the list, so later reassignments within the
		// array don't affect Quoters; a null array throws ArgumentNullException.
		Quoters.AddRange( quoters );
	}

	/// <summary>
	/// For each result, finds the quoter with the same Id and lets it update itself. A result with
	/// no matching quoter is skipped, and two quoters sharing an Id make SingleOrDefault throw
	/// InvalidOperationException. With quoters A and C and results for A and B, only A is updated.
	/// </summary>
	public void UpdateResults( List<QuotationComparisonQuoterResultDto> quoterResults )
	{
		foreach( QuotationComparisonQuoterResultDto quoterResult in quoterResults )
		{
			QuotationComparisonQuoterDataModel quoter =
				Quoters.SingleOrDefault( quoter => quoter.Id == quoterResult.Id );
			if( quoter != null )
			{
				quoter.UpdateResults( quoterResult );
			}
		}
	}
}
