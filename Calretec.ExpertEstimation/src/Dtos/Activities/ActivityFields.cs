/*
 * Flag set of activity fields, each marked for the Genesis edition and as a data contract member.
 * The values are distinct powers of two, so a selection such as Name | StartDate | Duration is 19
 * and each bit can be tested on its own; None is 0.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    [Flags]
    [DataContract]
    public enum ActivityFields
    {
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        None = 0,
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        Name = 1,
        /// <summary>
        /// Multi-word fields carry a Description holding a spaced label, such as Start Date; the
        /// other fields have none.
        /// </summary>
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Start Date")]
        StartDate = 2,
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Finish Date")]
        FinishDate = 4,
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        Predecessors = 8,
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        Duration = 16,
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Unique ID")]
        UniqueId = 32,
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        PredecessorLinkText = 64
    }
}
