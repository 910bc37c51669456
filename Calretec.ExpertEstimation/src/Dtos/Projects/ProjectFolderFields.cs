/*
 * Bit flags that pick project folder fields. Name is 1 and ParentId is 2, so picking both gives 3.
 */
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects;

[DataContract]
[Flags]
public enum ProjectFolderFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    Name = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    ParentId = 1 << 1,
}
