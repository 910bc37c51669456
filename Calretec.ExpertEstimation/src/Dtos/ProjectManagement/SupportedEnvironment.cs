/*
 * Deployment environments with explicit, non-contiguous values: 0, 1, 2, 50 and 100. Every member
 * except Production carries a short Code attribute.
 */
using Calretec.ExpertEstimation.Attributes;

using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectManagement;

[DataContract]
public enum SupportedEnvironment
{
    /// <summary>
    /// Production is zero, so an unset value means Production. It has no Code attribute.
    /// </summary>
    [EnumMember]
    Production = 0,

    [EnumMember]
    [Code("Dev")]
    Development = 1,

    [EnumMember]
    [Code("CI")]
    DevelopmentTesting = 2,

    [EnumMember]
    [Code("UA")]
    UserAcceptance = 50,

    [EnumMember]
    [Code("UAP")]
    UserAcceptanceProduction = 100,
}
