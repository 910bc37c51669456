using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	/// <summary>
	/// The contract name differs from the class name, so renaming this class leaves exported files
	/// readable, but changing the contract name breaks them.
	/// </summary>
	[DataContract(Name = "SpreadGroup", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class SpreadGroupExportModel
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string Unit { get; set; }
	}
}
