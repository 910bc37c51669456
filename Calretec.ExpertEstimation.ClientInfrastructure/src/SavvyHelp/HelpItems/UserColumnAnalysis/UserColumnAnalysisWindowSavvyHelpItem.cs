/*
 * Supplies the help entry for the user column analysis window itself, not for one of its columns.
 * Its ElementType is Window, where the column items use GridColumn, so its title ends with the
 * window description. Content comes from UserColumnAnalysisSavvyDescriptions.Window.
 * RelatedHelpTargets links to each analysis column. With no fields, every property is recomputed
 * on each read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisWindowSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content
        {
            get
            {
                return UserColumnAnalysisSavvyDescriptions.Window;
            }
        }

        /// <inheritdoc />
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.UserColumnAnalysisWindow;
            }
        }

        /// <inheritdoc />
        public SavvyHelpElementType ElementType
        {
            get
            {
                return SavvyHelpElementType.Window;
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
                // Since ElementType is Window here, the title is the window target's description,
                // a space, the window element description and a colon, unlike the column items'
                // titles.
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Eleven column targets are listed, covering every analysis column and omitting
                // only the window's own target. A new list of RelatedSavvyHelpTarget objects is
                // returned per read, in the order written.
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
                    SavvyHelpTarget.UserColumnAnalysisSellTotal,
                    SavvyHelpTarget.UserColumnAnalysisPercentOfSell,
                    SavvyHelpTarget.UserColumnAnalysisItemCount
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <inheritdoc />
        public string HelpFilePage
        {
            get
            {
                // The window opens the same page as its columns, so the whole analysis screen
                // shares one help file.
                return "UserDefinedColumnsAnalysis.htm";
            }
        }
    }
}
