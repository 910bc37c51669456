/*
 * Tracks one resource in a quotation comparison: a fixed Id plus the resource id, quoted quantity
 * and line number, which change only through UpdateFromDto.
 */
using System;

using Calretec.ExpertEstimation.Dtos.Quotations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;

public class QuotationComparisonResourceDataModel
{
	public Guid Id { get; }
	public Guid ResourceId { get; private set; }
	public decimal? QuotedQuantity { get; private set; }
	public int LineNumber { get; private set; }

	public QuotationComparisonResourceDataModel( Guid id, Guid resourceId, decimal? quotedQuantity, int lineNumber )
	{
		Id = id;
		ResourceId = resourceId;
		QuotedQuantity = quotedQuantity;
		LineNumber = lineNumber;
	}

	/// <summary>
	/// Overwrites all three mutable values from the DTO at once. The DTO's identity is not compared
	/// with Id, so the caller must pass the DTO for this resource.
	/// </summary>
	public void UpdateFromDto( QuotationComparisonResourceDto updatedQuotationResourceDto )
	{
		ResourceId = updatedQuotationResourceDto.ResourceId;
		QuotedQuantity = updatedQuotationResourceDto.QuotedQuantity;
		LineNumber = updatedQuotationResourceDto.LineNumber;
	}
}
