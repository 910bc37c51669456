/*
 * Links one cost schedule line, identified by its line number, to a resource Guid. The nullable
 * quantities keep an absent value apart from zero.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "SubcontractorComparisonItem", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class SubcontractorComparisonItemExportModel
	{
		[DataMember]
		public int CostScheduleItemLineNumber { get; set; }
		[DataMember]
		public Guid ResourceId { get; set; }
		[DataMember]
		public decimal? Quantity { get; set; }
		[DataMember]
		public decimal? EstimatedQuantity { get; set; }
	}
}
