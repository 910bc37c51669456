/*
 * Holds the list of take-off attribute definitions, each with a name, a description and an
 * optional sort order.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "TakeOffAttributes", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class TakeOffAttributeListExportModel
	{
		public TakeOffAttributeListExportModel()
		{
			// Empty array for new objects. Deserialized objects get what the file holds.
			Attributes = new TakeOffAttributeExportModel[0];
		}

		[DataMember]
		public TakeOffAttributeExportModel[] Attributes { get; set; }
	}

	/// <summary>
	/// Has no DataContract attribute. Its contract name and namespace therefore do not come from
	/// ImportExportConsts like the other types.
	/// </summary>
	public class TakeOffAttributeExportModel
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public int? SortOrder { get; set; }
	}
}
