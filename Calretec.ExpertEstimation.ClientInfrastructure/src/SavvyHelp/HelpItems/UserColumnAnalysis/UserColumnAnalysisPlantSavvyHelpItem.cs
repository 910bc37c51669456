/*
 * Supplies the help entry for the plant grid column of the user column analysis. Content comes
 * from UserColumnAnalysisSavvyDescriptions.Plant, and the area, element type and help page are
 * constants. Title joins the descriptions of the target and element type. RelatedHelpTargets lists
 * the other analysis entries. The class holds no state, so repeated or reordered reads always give
 * equal results.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisPlantSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content
        {
            get
            {
                return UserColumnAnalysisSavvyDescriptions.Plant;
            }
        }

        /// <inheritdoc />
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.UserColumnAnalysisPlant;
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
                // Target is checked before ElementType in the format, so the plant description
                // leads and the grid column description follows, ending with a colon.
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Eleven targets are listed: every analysis column except Plant, plus the analysis
                // window. Select wraps each one in a RelatedSavvyHelpTarget and keeps the written
                // order. ToList then gives the caller its own new list on every read.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.UserColumnAnalysisValue,
                    SavvyHelpTarget.UserColumnAnalysisLabour,
                    SavvyHelpTarget.UserColumnAnalysisMaterial,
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
                // Sharing this page with the other analysis items means their help all opens the
                // same file.
                return "UserDefinedColumnsAnalysis.htm";
            }
        }
    }
}
