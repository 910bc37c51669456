/*
 * Choices for a currency conflict, numbered from 1. A default zero value therefore matches no
 * member.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
    [DataContract]
    public enum CurrencyConflictResolution
    {
        [EnumMember]
        KeepExisting = 1,

        [EnumMember]
        Overwrite = 2,
    }
}
