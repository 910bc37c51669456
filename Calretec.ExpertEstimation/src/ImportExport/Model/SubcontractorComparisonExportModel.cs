/*
 * Holds one subcontractor comparison: its name, description and confirmation flag, the compared
 * items, the subcontractors with their own items and estimates, and the quoted resource ids.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "SubcontractorComparison", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class SubcontractorComparisonExportModel
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public bool IsConfirmed { get; set; }
		[DataMember]
		public SubcontractorComparisonItemExportModel[] Items { get; set; }
		[DataMember]
		public SubcontractorExportModel[] Subcontractors { get; set; }
		/// <summary>
		/// Resources are referenced by Guid here, not embedded.
		/// </summary>
		[DataMember]
		public Guid[] QuotedResourceIds { get; set; }
	}
}
