/*
 * Activity sources, cost schedule items or a code set, with display labels; members are serialized
 * by name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Enums
{
    [DataContract]
    public enum ActivitySource
    {
        [EnumMember]
        [Description("Cost Schedule Items")]
        CostSchedule,

        [EnumMember]
        [Description("Code Set")]
        CodeSet,
    }
}
