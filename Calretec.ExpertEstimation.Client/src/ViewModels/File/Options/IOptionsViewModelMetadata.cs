/*
 * Names the sections of the options screen, and gives a metadata contract that tags an options
 * view model with its section.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    public enum OptionsSection
    {
        General,
        Reports,
        /// <summary>
        /// Members with a Description attribute carry display text that differs from the member
        /// name.
        /// </summary>
        [Description("Displayed Decimals")]
        DisplayedDecimals,
        [Description("Cost Estimate")]
        CostEstimateOptions,
        Workflow,
        Display,
        [Description("User Details")]
        UserDetails,
        [Description("Common Phrases")]
        CommonPhrasesOptions,
        [Description("Conflict Resolution")]
        ConflictResolutionOptions
    }

    public interface IOptionsViewModelMetadata
    {
        OptionsSection Section { get; }
    }
}
