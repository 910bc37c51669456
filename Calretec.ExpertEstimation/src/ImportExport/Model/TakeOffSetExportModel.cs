/*
 * Groups a named take-off set with its reference name, its take-off lines and the lists of defines
 * and attributes those lines use.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "TakeOffSet", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class TakeOffSetExportModel
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string ReferenceName { get; set; }
		[DataMember]
		public TakeOffExportModel TakeOff { get; set; }
		/// <summary>
		/// Lines refer to defines and attributes by name, so these lists must be exported together
		/// with TakeOff.
		/// </summary>
		[DataMember]
		public TakeOffDefineListExportModel DefinesList { get; set; }
		[DataMember]
		public TakeOffAttributeListExportModel AttributesList { get; set; }
	}
}
