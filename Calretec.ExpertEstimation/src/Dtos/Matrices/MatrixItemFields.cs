/*
 * Bit flags that pick matrix item fields. Each member is one bit, so a set is the sum of its bits;
 * for example, Vertical | Horizontal | MatrixItemName = 1 + 2 + 16 = 19. None (0) picks nothing.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Collection;
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices;

[DataContract]
[Flags]
public enum MatrixItemFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Vertical")]
    Vertical = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Horizontal")]
    Horizontal = 1 << 1,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Cost Estimate Template")]
    MatrixCostEstimateTemplateId = 1 << 2,

    /// <summary>
    /// MatrixAttribute (8) is the only member here marked with the Collection attribute.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Matrix Attribute")]
    [Collection] MatrixAttribute = 1 << 3,

    /// <summary>
    /// This is the only member with Synonyms, which lists both its Description text and the plain
    /// "Name". It is also the only member with SupportsReplace.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Matrix Item Name")]
    [Synonyms("Matrix Item Name", "Name")]
    [SupportsReplace]
    MatrixItemName = 1 << 4,

    /// <summary>
    /// The name of the item's cost estimate template (pasted as text).
    /// </summary>
    MatrixCostEstimateTemplateName = 1 << 5,
}
