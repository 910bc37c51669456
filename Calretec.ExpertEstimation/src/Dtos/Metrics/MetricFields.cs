/*
 * Bit flags that pick metric fields, with one bit per field and None as zero. Every member is
 * tagged with Editions.Genesis rather than Editions.All.
 */
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Metrics;

[DataContract]
[Flags]
public enum MetricFields
{
    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    Name = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    Description = 1 << 1,

    /// <summary>
    /// Minimum (4) and Maximum (8) are separate bits, so picking both bounds gives 12.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    Minimum = 1 << 2,

    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    Maximum = 1 << 3,

    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    ResultType = 1 << 4,
}
