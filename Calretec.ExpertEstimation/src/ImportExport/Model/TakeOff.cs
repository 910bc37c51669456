/*
 * Exports a take-off as lines. Each line carries its formula, define name, unit, text formatting,
 * highlight colour and a list of named attribute values.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "TakeOff", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class TakeOffExportModel
	{
		[DataMember]
		public TakeOffLineExportModel[] Lines { get; set; }
	}

	[DataContract(Name = "TakeOffLine", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class TakeOffLineExportModel
	{
		/// <summary>
		/// Starts Attributes as an empty array. DataContractSerializer skips this constructor, so
		/// read lines hold whatever the file had.
		/// </summary>
		public TakeOffLineExportModel()
		{
			Attributes = new TakeOffLineAttributeExportModel[0];
		}

		/// <summary>
		///   The unique identifier of the line item.
		/// </summary>
		[DataMember]
		public Guid Id { get; set; }

		/// <summary>
		/// Line numbers are plain ints. Nothing here enforces uniqueness or order.
		/// </summary>
		[DataMember]
		public int LineNumber { get; set; }

		[DataMember]
		public string Comment { get; set; }

		[DataMember]
		public string Formula { get; set; }

		/// <summary>
		///   The name of the definition.
		/// </summary>
		[DataMember]
		public string Define { get; set; }

		[DataMember]
		public string Unit { get; set; }

		[DataMember]
		public TakeOffLineAttributeExportModel[] Attributes { get; set; }

		[DataMember]
		public bool IsBold { get; set; }

		[DataMember]
		public bool IsUnderlined { get; set; }

		[DataMember]
		public bool IsItalics { get; set; }

		/// <summary>
		/// The colour is stored through SerializableColor, so the highlight can be written as a
		/// data member.
		/// </summary>
		[DataMember]
		public SerializableColor Highlight { get; set; }

		/// <summary>
		/// Not a DataMember, so Total is never exported. Read lines have Total 0 until code sets
		/// it.
		/// </summary>
		public decimal Total { get; set; }
	}

	[DataContract(Name = "TakeOffLineAttribute", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class TakeOffLineAttributeExportModel
	{
		[DataMember]
		public string TakeOffAttributeName { get; set; }
		/// <summary>
		/// Nullable, so an attribute without a value reads back as null rather than 0.
		/// </summary>
		[DataMember]
		public decimal? Value { get; set; }
	}
}
