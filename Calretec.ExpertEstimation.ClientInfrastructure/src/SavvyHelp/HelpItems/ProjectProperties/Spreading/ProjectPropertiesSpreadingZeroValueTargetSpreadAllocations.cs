/*
 * Supplies the help entry for the zero-value target spread allocations field on the project
 * properties spreading page. Unlike the other items, it builds its title with string interpolation
 * rather than FormatWith. It declares its properties in a different order, which has no effect
 * because each one is read independently.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading
{
    using System.Collections.Generic;
    using System.Linq;
    using Binding;
    using ClientInfrastructure.Enums.SavvyHelp;

    public class ProjectPropertiesSpreadingZeroValueTargetSpreadAllocations : ISavvyHelpItem
    {
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSpreadingZeroValueTargetSpreadAllocations;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <summary>
        /// Interpolation gives the target description, a space, the element type description and a
        /// colon, which is the same text the "{0} {1}:" pattern produces.
        /// </summary>
        public string Title => $"{Target.GetDescription()} {ElementType.GetDescription()}:";

        public string HelpFilePage => "Project_Properties_-_Spreading.htm";

        public string Content => ProjectPropertiesSpreadingSavvyDescriptions.ZeroValueTargetSpreadAllocations;

        /// <summary>
        /// Holds seven related targets, the page plus six other spreading fields, in the order
        /// listed. A new list is created on each read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.ProjectPropertiesSpreadingSellRateRounding,
                SavvyHelpTarget.ProjectPropertiesSpreadingAlwaysRoundUp,
                SavvyHelpTarget.ProjectPropertiesSpreadingMiscloseThreshold,
                SavvyHelpTarget.ProjectPropertiesSpreadingPage,
                SavvyHelpTarget.ProjectPropertiesSpreadingSellTotalRounding,
                SavvyHelpTarget.ProjectPropertiesSpreadingRateOnlyItemsUseSameRoundingRules,
                SavvyHelpTarget.ProjectPropertiesSpreadingLockedSellRatesNominatedValuesAreSubjectToRounding,
            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
