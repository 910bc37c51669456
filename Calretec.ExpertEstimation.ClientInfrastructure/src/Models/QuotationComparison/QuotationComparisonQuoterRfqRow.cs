/*
 * Describes one spreadsheet row of a request for quotation sent to a quoter. The row derives from
 * ExcelRow, and each public property carries an ExcelStyle attribute; order number and resource
 * name are marked Required through data annotations. The parameterless constructor gives an empty
 * row to be filled property by property. The other constructor fills the row from a quote line,
 * its comparison resource and the resource, leaving the quoted rate, total and comments empty.
 */
using System.ComponentModel.DataAnnotations;

using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;

public class QuotationComparisonQuoterRfqRow : ExcelRow
{
	/// <summary>
	/// Problems found with this row by validation. A field, so it is not written as a column.
	/// </summary>
	public readonly List<string> Errors = new List<string>();

	/// <summary>
	/// Being an int?, the property can hold an empty cell as null, which the Required attribute
	/// reports as invalid when the row is validated with data annotations.
	/// </summary>
	[Required]
	[ExcelStyle( "Order Number", "{081211D2-D29B-4B13-BF59-F16CD677035D}", 0 )]
	public int? OrderNumber { get; set; }

	[Required]
	[ExcelStyle( "Resource Name", "{081211D2-D29B-4B13-BF59-F16CD677035D}", 0 )]
	public string ResourceName { get; set; }

	[ExcelStyle( "Resource Description", "{081211D2-D29B-4B13-BF59-F16CD677035D}", 0 )]
	public string ResourceDescription { get; set; }

	[ExcelStyle( "{805B1582-A5C8-43E3-BE64-CB1E726DFBBA}", 0 )]
	public decimal? Quantity { get; set; }

	[ExcelStyle( "{081211D2-D29B-4B13-BF59-F16CD677035D}", 0 )]
	public string Unit { get; set; }

	[ExcelStyle( "{081211D2-D29B-4B13-BF59-F16CD677035D}", 0 )]
	public string Currency { get; set; }

	[ExcelStyle( "Quoted Rate", "{805B1582-A5C8-43E3-BE64-CB1E726DFBBA}", 0 )]
	public decimal? QuotedRate { get; set; }

	[ExcelStyle( "Quoted Total", "{805B1582-A5C8-43E3-BE64-CB1E726DFBBA}", 0 )]
	public decimal? QuotedTotal { get; set; }

	[ExcelStyle( "{081211D2-D29B-4B13-BF59-F16CD677035D}", 0 )]
	public string Comments { get; set; }

	public QuotationComparisonQuoterRfqRow() { }

	public QuotationComparisonQuoterRfqRow
	(
		QuotationComparisonQuoteLineDataModel quoteLine,
		QuotationComparisonResourceDataModel quoteResource,
		ResourceModel resource
	)
	{
		// The order number comes from the comparison resource's line number. The quantity comes
		// from the quote line's factored quantity, not from the comparison resource's
		// QuotedQuantity.
		OrderNumber = quoteResource.LineNumber;
		ResourceName = resource.Name;
		ResourceDescription = resource.Description;
		Quantity = quoteLine.FactoredQuantity;
		Unit = resource.Unit;
		Currency = quoteLine.CurrencyCode;
		// Rate, total and comments start as null, so those cells are empty in a newly built row.
		QuotedRate = null;
		QuotedTotal = null;
		Comments = null;
	}
}
