/*
 * Eleven resource fields numbered 0 to 10 by position. Six carry SupportsReplace and seven have
 * Description display text; AutomaticFormula and SubcontractorSupplier have both. Inserting a
 * member before the end renumbers every member after it.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ResourceSearchResultField
	{
		[SupportsReplace]
		Name,
	
		[SupportsReplace]
		Description,

		[SupportsReplace]
		Code,

		[Description("Type/Category")]
		TypeCategory,

		[Description("Automatic Formula")]
		[SupportsReplace]
		AutomaticFormula,

		[SupportsReplace]
		Unit,

		[Description("Resource Calculation")]
		ResourceCalculation,

		[Description("Subcontractor/Supplier")]
		[SupportsReplace]
		SubcontractorSupplier,

		[Description("Comparison Name")]
		ComparisonName,

		[Description("Project Source")]
		ProjectSource,

		[Description("Resource User Defined Columns")]
		ResourceUserDefinedColumn
	}
}
