/*
 * Bit flags for spreadsheet attachment fields. Name (1) and Comments (2) are fields, and the third
 * bit is a display option that can be combined with them.
 */
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments;

[DataContract]
[Flags]
public enum SpreadsheetFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Name")]
    Name = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Comments")]
    Comments = 1 << 1,

    /// <summary>
    /// The value is 4. Its Description label differs from the member name, so code reading the
    /// label sees different words than code using the name.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Show Numeric Named Cells Only")]
    ImportNumericNamedCellsOnly = 1 << 2,
}
