/*
 * Holds one subcontractor in a comparison: notes, selection flags, items for each line and its own
 * cost estimate.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "Subcontractor", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class SubcontractorExportModel
	{
		[DataMember]
		public Guid Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Notes { get; set; }
		[DataMember]
		public bool IsSelectedSubcontractor { get; set; }
		[DataMember]
		public bool IsAutomaticProportioned { get; set; }
		[DataMember]
		public SubcontractorItemExportModel[] Items { get; set; }
		[DataMember]
		public CostEstimateExportModel CostEstimate { get; set; }
		/// <summary>
		/// Nullable, so a file without a factor reads back as null rather than 0.
		/// </summary>
		[DataMember]
		public decimal? Factor { get; set; }
		/// <summary>
		/// Nullable, so an absent flag stays null instead of false.
		/// </summary>
		[DataMember]
		public bool? IsExcluded { get; set; }
	}
}
