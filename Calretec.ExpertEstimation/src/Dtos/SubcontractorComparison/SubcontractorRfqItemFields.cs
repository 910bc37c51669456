/*
 * Flags for the fields of a subcontractor RFQ item. Every member, None included, is tagged for the
 * Genesis edition only. Each member has a Description label, some differing from the member name,
 * such as "Item #".
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.FeatureToggling;
using System;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison
{
    [Flags]
    [DataContract]
    public enum SubcontractorRfqItemFields
    {
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("None")]
        None = 0,
        /// <summary>
        /// ItemNumber is written as 1, which is the same bit as 1 &lt;&lt; 0.
        /// </summary>
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Item #")]
        ItemNumber = 1,
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Description")]
        Description = (1 << 1),
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Quantity")]
        Quantity = (1 << 2),
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Estimated Quantity")]
        EstimatedQuantity = (1 << 3),
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Unit")]
        Unit = (1 << 4),
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Quoted Rate")]
        QuotedRate = (1 << 5),
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Quoted Total")]
        QuotedTotal = (1 << 6),
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Comments")]
        Comments = (1 << 7),
        /// <summary>
        /// There are nine value bits, from 1 up to 256, so a set holding every field is 511.
        /// </summary>
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Schedule Item Id")]
        ScheduleItemId = (1 << 8),
    }
}
