/*
 * Supplies the help entry for the MiscloseThreshold field of the project properties spreading
 * page, returning fixed values through ISavvyHelpItem. Content comes from
 * ProjectPropertiesSpreadingSavvyDescriptions and the title from enum descriptions; nothing is
 * cached between reads.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading
{
    public class ProjectPropertiesSpreadingMiscloseThresholdSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of ISavvyHelpItem

        public string Content => ProjectPropertiesSpreadingSavvyDescriptions.MiscloseThreshold;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSpreadingMiscloseThreshold;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <summary>
        /// Formats the target description followed by the element type description, so with
        /// descriptions A and B the result is "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists the seven other spreading targets, never MiscloseThreshold itself, and maps each
        /// to a RelatedSavvyHelpTarget. Because the getter is expression-bodied, every read
        /// allocates a new list.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesSpreadingSellRateRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingAlwaysRoundUp,
            SavvyHelpTarget.ProjectPropertiesSpreadingSellTotalRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingPage,
            SavvyHelpTarget.ProjectPropertiesSpreadingZeroValueTargetSpreadAllocations,
            SavvyHelpTarget.ProjectPropertiesSpreadingRateOnlyItemsUseSameRoundingRules,
            SavvyHelpTarget.ProjectPropertiesSpreadingLockedSellRatesNominatedValuesAreSubjectToRounding
        }.Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        /// <summary>
        /// Every spreading item in this folder returns this same page name, so all of them name one
        /// help page.
        /// </summary>
        public string HelpFilePage => "Project_Properties_-_Spreading.htm";

        #endregion
    }
}
