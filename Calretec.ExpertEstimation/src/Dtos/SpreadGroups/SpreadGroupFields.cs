/*
 * Flags for spread group fields, all tagged for every edition: Name, Description and Unit, each
 * with its own bit, and None as 0.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.FeatureToggling;

using System;

namespace Calretec.ExpertEstimation.Dtos.SpreadGroups
{
    [Flags]
    [DataContract]
    public enum SpreadGroupFields
    {
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        None = 0,
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Name")]
        Name = (1 << 0),
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Description")]
        Description = (1 << 1),
        /// <summary>
        /// 2 &lt;&lt; 1 equals 4, the same as 1 &lt;&lt; 2, so Unit takes the third bit and
        /// overlaps neither Name (1) nor Description (2).
        /// </summary>
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Unit")]
        Unit = (2 << 1),
    }
}
