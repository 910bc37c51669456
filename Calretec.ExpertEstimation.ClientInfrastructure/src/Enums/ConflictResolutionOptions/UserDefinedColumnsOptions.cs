/*
 * For user defined columns in pasted data: ask, create new columns or merge into existing ones, or
 * discard the data.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum UserDefinedColumnsOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Create new/merge existing")]
        CreateMerge,
        [Description("Discard data")]
        Discard
    }
}
