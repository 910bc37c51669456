/*
 * Supplies the help entry for the LockedSellRatesNominatedValuesAreSubjectToRounding field of the
 * spreading page through ISavvyHelpItem. Every property is computed afresh on each read and there
 * is no shared state; the members here are in alphabetical order, which does not affect behaviour.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading
{
    public sealed class ProjectPropertiesSpreadingLockedSellRatesNominatedValuesAreSubjectToRoundingSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of ISavvyHelpItem

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        public string Content => ProjectPropertiesSpreadingSavvyDescriptions.LockedSellRatesNominatedValuesAreSubjectToRounding;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public string HelpFilePage => "Project_Properties_-_Spreading.htm";

        /// <summary>
        /// Builds a new list on every read from the seven other spreading targets, excluding this
        /// item's own, and wraps each in RelatedSavvyHelpTarget. Edits a caller makes to the result
        /// are not kept.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesSpreadingAlwaysRoundUp,
            SavvyHelpTarget.ProjectPropertiesSpreadingSellTotalRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingMiscloseThreshold,
            SavvyHelpTarget.ProjectPropertiesSpreadingPage,
            SavvyHelpTarget.ProjectPropertiesSpreadingZeroValueTargetSpreadAllocations,
            SavvyHelpTarget.ProjectPropertiesSpreadingSellRateRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingRateOnlyItemsUseSameRoundingRules
        }.Select(item => new RelatedSavvyHelpTarget(item)).ToList();

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSpreadingLockedSellRatesNominatedValuesAreSubjectToRounding;

        /// <summary>
        /// Unlike the sibling items, the suffix is the fixed word "checkbox" rather than
        /// ElementType's description. A target described as A gives "A checkbox:", and changing
        /// ElementType leaves the title as it is.
        /// </summary>
        public string Title => "{0} checkbox:".FormatWith(Target.GetDescription());

        #endregion
    }
}
