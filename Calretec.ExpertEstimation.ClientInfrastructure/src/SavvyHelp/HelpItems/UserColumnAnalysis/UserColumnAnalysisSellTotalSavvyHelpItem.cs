/*
 * Supplies the help entry for the sell total grid column in the user column analysis area. Content
 * reads UserColumnAnalysisSavvyDescriptions.SellTotal. Target, ElementType, Area and HelpFilePage
 * are constants. Title is assembled from the descriptions of Target and ElementType, and
 * RelatedHelpTargets cross-links the remaining analysis entries. With no fields, every getter is
 * independent, and none depends on another having been read first.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisSellTotalSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content
        {
            get
            {
                return UserColumnAnalysisSavvyDescriptions.SellTotal;
            }
        }

        /// <inheritdoc />
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.UserColumnAnalysisSellTotal;
            }
        }

        /// <inheritdoc />
        public SavvyHelpElementType ElementType
        {
            get
            {
                return SavvyHelpElementType.GridColumn;
            }
        }

        /// <inheritdoc />
        public SavvyHelpArea Area
        {
            get
            {
                return SavvyHelpArea.UserColumnAnalysis;
            }
        }

        /// <inheritdoc />
        public string Title
        {
            get
            {
                // The result is the sell total description, then a space, then the grid column
                // description, then ":"; both parts come from GetDescription on the enum values
                // returned above.
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // The list is rebuilt on each read and holds eleven targets. SellTotal is skipped
                // so the entry does not point to itself, while PercentOfSell and the window stay
                // in. The order written here is the order the wrapped RelatedSavvyHelpTarget
                // objects come back in.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.UserColumnAnalysisValue,
                    SavvyHelpTarget.UserColumnAnalysisLabour,
                    SavvyHelpTarget.UserColumnAnalysisMaterial,
                    SavvyHelpTarget.UserColumnAnalysisPlant,
                    SavvyHelpTarget.UserColumnAnalysisSubcontract,
                    SavvyHelpTarget.UserColumnAnalysisOther,
                    SavvyHelpTarget.UserColumnAnalysisCostTotal,
                    SavvyHelpTarget.UserColumnAnalysisPercentOfCost,
                    SavvyHelpTarget.UserColumnAnalysisPercentOfSell,
                    SavvyHelpTarget.UserColumnAnalysisItemCount,
                    SavvyHelpTarget.UserColumnAnalysisWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <inheritdoc />
        public string HelpFilePage
        {
            get
            {
                // This is the same page name used by the other analysis items, so they must be
                // kept in step.
                return "UserDefinedColumnsAnalysis.htm";
            }
        }
    }
}
