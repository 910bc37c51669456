/*
 * Holds the list of take-off defines, each with a name, a description and a decimal value.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "TakeOffDefine", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class TakeOffDefineListExportModel
	{
		[DataMember]
		public TakeOffDefineExportModel[] Defines { get; set; }
	}

	/// <summary>
	/// Lacks a DataContract attribute, unlike its container. Its contract naming therefore follows
	/// the class rather than ImportExportConsts.
	/// </summary>
	public class TakeOffDefineExportModel
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public decimal Value { get; set; }
	}
}
