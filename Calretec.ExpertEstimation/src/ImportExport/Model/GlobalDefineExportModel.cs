/*
 * Describes one global define for export: a decimal value with its name, category, description,
 * optional sort order, references and spreadsheet link. SortOrder is nullable, so an unordered
 * define stays distinct from position zero; a missing SpreadsheetId reads as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "GlobalDefine", Namespace = Constants.EXPORT_NAMESPACE)]
    public class GlobalDefineExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int? SortOrder { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public string SpreadsheetNamedReference { get; set; }

        [DataMember]
        public Guid SpreadsheetId { get; set; }
    }
}
