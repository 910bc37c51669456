/*
 * Options for how images in item notes appear: none, default or resized.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Modules.Reports.Enums;

public enum ItemNotesImageMode {
    [Description("No")]
    No,
    [Description("Default")]
    Default,
    [Description("Resized")]
    Resized
}
