/*
 * Choices for pasted lines: ask each time, append them, or replace the existing lines. AlwaysAsk
 * comes first, so it is the default value 0.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum AppendOrReplaceOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Append the pasted Lines")]
        Append,
        [Description("Replace with the pasted Lines")]
        Replace
    }
}
