/*
 * Describes one managed define inside a cost estimate export, holding its order number, name,
 * description, decimal value, and a spreadsheet link made of an id plus a plain and a tokenised
 * named reference. Like CostEstimateExportModel, which holds these in its ManagedDefines array, it
 * is marked [Serializable].
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [Serializable]
    [DataContract(Name = "ManagedDefine", Namespace = Constants.EXPORT_NAMESPACE)]
    public class ManagedDefineExportModel
    {
        [DataMember]
        public int OrderNumber { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public Guid SpreadsheetId { get; set; }

        [DataMember]
        public string SpreadsheetNamedReference { get; set; }

        [DataMember]
        public string TokenisedSpreadsheetNamedReference { get; set; }

        [DataMember]
        public string Reference { get; set; }
    }
}
