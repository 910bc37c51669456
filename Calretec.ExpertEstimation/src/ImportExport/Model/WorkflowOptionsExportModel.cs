/*
 * Holds two workflow flags that start true through initializers. DataContractSerializer skips
 * initializers, so a file lacking them reads back false.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "WorkflowOptions", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class WorkflowOptionsExportModel
	{
		[DataMember]
		public bool CheckCostEstimatesAreReadOnly { get; set; } = true;
		[DataMember]
		public bool FinishedCostEstimatesAreReadOnly { get; set; } = true;
	}
}
