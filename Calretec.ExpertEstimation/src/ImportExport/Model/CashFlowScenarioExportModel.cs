/*
 * Data contract for one cash flow scenario, with its activity tree and options. Code works with
 * StartDate and FinishDate as nullable DateTime values, while the serializer sees them as strings.
 * An unset date therefore serializes as an empty string rather than a missing element.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="CashFlowScenario"/>.
    /// </summary>
    [DataContract(Name = "CashFlowScenario", Namespace = "http://estimation.example/ExpertEstimation")]
    public class CashFlowScenarioExportModel
    {
        [DataMember]
        public int? NextUniqueActivityId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public ActivitySource ActivitySource { get; set; }

        [DataMember]
        public string CodeSetName { get; set; }

        [DataMember]
        public CashFlowCalculationMethod CalculationMethod { get; set; }

        [IgnoreDataMember]
        public DateTime? StartDate { get; set; }

        [DataMember(Name = "StartDate")]
        public string XmlStartDate
        {
            // RoundtripKind keeps the DateTime's Kind: a UTC value ends in Z, a local value
            // carries its offset, and an unspecified value carries none.
            get => StartDate.HasValue ? XmlConvert.ToString(StartDate.Value, XmlDateTimeSerializationMode.RoundtripKind) : string.Empty;
            // Parses through DateTimeOffset and keeps only its DateTime, which is the clock time
            // as written with the offset dropped and Kind Unspecified. A null or empty string
            // gives null.
            set => StartDate = !string.IsNullOrEmpty(value) ? (DateTime?)DateTimeOffset.Parse(value).DateTime : null;
        }

        [IgnoreDataMember]
        public DateTime? FinishDate { get; set; }

        [DataMember(Name = "FinishDate")]
        public string XmlFinishDate
        {
            // Same string form and parsing as XmlStartDate.
            get => FinishDate.HasValue ? XmlConvert.ToString(FinishDate.Value, XmlDateTimeSerializationMode.RoundtripKind) : string.Empty;
            set => FinishDate = !string.IsNullOrEmpty(value) ? (DateTime?)DateTimeOffset.Parse(value).DateTime : null;
        }

        [DataMember]
        public CashFlowPeriodLength? PeriodLength { get; set; }

        /// <summary>
        /// Top-level activities only; nested ones live in each activity's Children.
        /// </summary>
        [DataMember]
        public ActivityExportModel[] Activities { get; set; }

        [DataMember]
        public CashFlowScenarioOptionsExportModel ScenarioOptions { get; set; }
    }
}
