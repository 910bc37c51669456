/*
 * Supplies the help entry for the RateOnlyItemsUseSameRoundingRules field of the spreading page
 * through ISavvyHelpItem. Each property returns either a constant or a value derived on read from
 * enum descriptions or ProjectPropertiesSpreadingSavvyDescriptions, and the class holds no fields.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading
{
    public class ProjectPropertiesSpreadingRateOnlyItemsUseSameRoundingRulesSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of ISavvyHelpItem

        public string Content => ProjectPropertiesSpreadingSavvyDescriptions.RateOnlyItemsUseSameRoundingRules;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSpreadingRateOnlyItemsUseSameRoundingRules;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <summary>
        /// The target description is followed by the element type description, so descriptions A
        /// and B give "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Returns the seven other spreading targets in this order, without
        /// RateOnlyItemsUseSameRoundingRules itself, each as a RelatedSavvyHelpTarget. The list is
        /// rebuilt on every read, so a caller's changes to it are lost.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesSpreadingAlwaysRoundUp,
            SavvyHelpTarget.ProjectPropertiesSpreadingSellTotalRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingMiscloseThreshold,
            SavvyHelpTarget.ProjectPropertiesSpreadingPage,
            SavvyHelpTarget.ProjectPropertiesSpreadingZeroValueTargetSpreadAllocations,
            SavvyHelpTarget.ProjectPropertiesSpreadingSellRateRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingLockedSellRatesNominatedValuesAreSubjectToRounding
        }.Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();
        /// <summary>
        /// Matches the page name returned by the other spreading items.
        /// </summary>
        public string HelpFilePage => "Project_Properties_-_Spreading.htm";

        #endregion
    }
}
