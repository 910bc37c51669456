/*
 * Bit flags that pick project fields, one bit per field, all tagged for every edition. There are
 * twelve non-zero members on contiguous bits 0 to 11, so any subset fits in an int.
 */
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects;

[DataContract]
[Flags]
public enum ProjectFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    Name = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    ProjectReferenceCode = 1 << 1,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    FolderId = 1 << 2,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    Client = 1 << 3,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    Description = 1 << 4,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    ProjectType = 1 << 5,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    ProjectStatus = 1 << 6,

    /// <summary>
    /// SubmissionDueDate (128) and SubmittedDate (256) are separate bits, so either date can be
    /// picked alone.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    SubmissionDueDate = 1 << 7,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    SubmittedDate = 1 << 8,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    TenderNumber = 1 << 9,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    ProjectBaseCurrency = 1 << 10,

    /// <summary>
    /// This is the highest bit, 1 &lt;&lt; 11 = 2048. All twelve flags together total 4095.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    ProjectNameForReporting = 1 << 11,
}
