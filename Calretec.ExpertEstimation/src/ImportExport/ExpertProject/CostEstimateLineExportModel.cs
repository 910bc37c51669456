/*
 * Defines two data-contract types. The first is a cost estimate line with its number, description,
 * formula text, display formatting, exclusion flag, resource, optional quantities and four cost
 * rates. The second is a global define that pairs a name with a decimal value, a description and a
 * reference. The nullable decimals let an absent quantity, number or production be told apart from
 * zero.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "Line")]
    public class CostEstimateLineExportModel
    {
        [DataMember]
        public int CELineNumber { get; set; }

        [DataMember]
        public string CEDescription { get; set; }

        [DataMember]
        public string CEFormula { get; set; }

        [DataMember]
        public bool IsBold { get; set; }

        [DataMember]
        public bool IsUnderlined { get; set; }

        [DataMember]
        public bool IsItalic { get; set; }

        [DataMember]
        public bool IsHighlighted { get; set; }

        /// <summary>
        /// The colour text is separate from IsHighlighted, and nothing in the model ties the two
        /// together, so a colour can be present while highlighting is off.
        /// </summary>
        [DataMember]
        public string HighlightColour { get; set; }

        [DataMember]
        public bool IsExcluded { get; set; }

        [DataMember]
        public string LineResource { get; set; }

        [DataMember]
        public decimal? LineQuantity { get; set; }

        [DataMember]
        public decimal? Number { get; set; }

        [DataMember]
        public decimal? Production { get; set; }

        [DataMember]
        public decimal LabourRate { get; set; }

        [DataMember]
        public decimal MaterialRate { get; set; }

        [DataMember]
        public decimal PlantRate { get; set; }

        [DataMember]
        public decimal SubcontractRate { get; set; }

        [DataMember]
        public string CostCode { get; set; }
    }

    /// <summary>
    /// Declared beside the line type, but the project model's GlobalDefines array is what holds it.
    /// </summary>
    [DataContract(Name = "GlobalDefine")]
    public class GlobalDefineExportModel
    {
        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public String Reference { get; set; }
    }
}
