/*
 * Holds one subcontractor's entry for a cost schedule line, which is referenced by line number. It
 * carries quoted rate, percentages, factor, quantities, resource state and its own cost estimate.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "SubcontractorItem", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class SubcontractorItemExportModel
	{
		[DataMember]
		public int CostScheduleLineNumber { get; set; }
		/// <summary>
		/// Every numeric field here is nullable, so null means no value was given. It is kept apart
		/// from an explicit 0.
		/// </summary>
		[DataMember]
		public decimal? QuotersRate { get; set; }
		[DataMember]
		public decimal? IndependentCostEstimatePercent { get; set; }
		[DataMember]
		public CostEstimateExportModel CostEstimate { get; set; }
		/// <summary>
		/// A plain Guid, so an unset value is Guid.Empty rather than null.
		/// </summary>
		[DataMember]
		public Guid RateSourceSubcontractorId { get; set; }
		[DataMember]
		public string Comments { get; set; }
		[DataMember]
		public decimal? Factor { get; set; }
		[DataMember]
		public decimal? EstimatedQuantity { get; set; }
		/// <summary>
		/// Nullable enum: the state may be absent from the file.
		/// </summary>
		[DataMember]
		public BaseResourceState? ResourceState { get; set; }
		[DataMember]
		public decimal? OverrideQuantity { get; set; }
		[DataMember]
		public bool UseQuantityOnly { get; set; }
	}
}
