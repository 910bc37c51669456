/*
 * Supplies the help entry for the value grid column in the user column analysis area. Its text is
 * read from UserColumnAnalysisSavvyDescriptions.Value. Its title joins the descriptions of Target
 * and ElementType, and its remaining getters return constants. RelatedHelpTargets lists the rest
 * of the analysis entries. Because the class has no fields, each read computes its answer anew and
 * calls may come in any order.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisValueSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content
        {
            get
            {
                return UserColumnAnalysisSavvyDescriptions.Value;
            }
        }

        /// <inheritdoc />
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.UserColumnAnalysisValue;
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
                // Here the value column's description fills the first slot and the grid column
                // description fills the second, so the title takes the form "<value text> <grid
                // column text>:".
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Value is absent, so the list starts at Labour and runs through the other columns
                // to the window, eleven targets in all. Each read allocates a new list, so changes
                // a caller makes to it are never seen by the next read.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.UserColumnAnalysisLabour,
                    SavvyHelpTarget.UserColumnAnalysisMaterial,
                    SavvyHelpTarget.UserColumnAnalysisPlant,
                    SavvyHelpTarget.UserColumnAnalysisSubcontract,
                    SavvyHelpTarget.UserColumnAnalysisOther,
                    SavvyHelpTarget.UserColumnAnalysisCostTotal,
                    SavvyHelpTarget.UserColumnAnalysisPercentOfCost,
                    SavvyHelpTarget.UserColumnAnalysisSellTotal,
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
                // The page is the same one returned by every other analysis item, so a new
                // analysis item would normally point here too.
                return "UserDefinedColumnsAnalysis.htm";
            }
        }
    }
}
