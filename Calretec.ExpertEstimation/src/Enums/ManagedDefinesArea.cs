using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents discrete areas of a project where Managed Defines may be available.
	/// </summary>
	public enum ManagedDefinesArea
	{
		/// <summary>
		/// Direct Cost Item Cost Estimate
		/// </summary>
		[Description("Direct Cost Estimate")]
		DirectCostItemCostEstimate,

		/// <summary>
		/// Overhead Cost Item Cost Estimate
		/// </summary>
		[Description("Overhead Cost Estimate")]
		OverheadCostItemCostEstimate,

		/// <summary>
		/// Group Resource Cost Estimate
		/// </summary>
		[Description("Group Resource Cost Estimate")]
		GroupResourceCostEstimate,

        /// <summary>
        /// Matrix Item Cost Estimate
        /// </summary>
			[Description("Matrix Item Cost Estimate Template")]
        MatrixItemCostEstimate,

		/// <summary>
		/// Quotation Comparison Cost Estimate
		/// </summary>
		[Description("Quotation Comparison Independent Cost Esitmate")]
		QuotationComparisonCostEstimate,

		/// <summary>
		/// Subcontractor Comparison Item Cost Estimate
		/// </summary>
		[Description("Subcontractor Comparison Item Cost Estimate")]
		SubcontractorItemCostEstimate,

		/// <summary>
		/// Subcontractor Comparison Independent Cost Estimate
		/// </summary>
		[Description("Subcontractor Comparison Independent Cost Estimate")]
		SubcontractorIndependentCostEstimate,

        /// <summary>
        /// Resource Calculation Sheet Template
        /// </summary>
			[Description("Resource Calculation Sheet Template")]
        ResourceCalcSheetTemplate,
	}
}
