/*
 * Defines the help entry for the other grid column of the user column analysis. Content, target,
 * element type, area and page are constant, and the title and related list are computed on each
 * read.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisOtherSavvyHelpItem : ISavvyHelpItem
	{
        public string Content => UserColumnAnalysisSavvyDescriptions.Other;

        public SavvyHelpTarget Target => SavvyHelpTarget.UserColumnAnalysisOther;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.UserColumnAnalysis;

        /// <summary>
        /// Produces the target description, a space, the element type description and a trailing
        /// colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Eleven targets with other itself removed; each call returns a new list of new
        /// RelatedSavvyHelpTarget objects, so callers do not share one instance.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{
            SavvyHelpTarget.UserColumnAnalysisValue,
            SavvyHelpTarget.UserColumnAnalysisLabour,
            SavvyHelpTarget.UserColumnAnalysisMaterial,
            SavvyHelpTarget.UserColumnAnalysisPlant,
            SavvyHelpTarget.UserColumnAnalysisSubcontract,
            SavvyHelpTarget.UserColumnAnalysisCostTotal,
            SavvyHelpTarget.UserColumnAnalysisPercentOfCost,
            SavvyHelpTarget.UserColumnAnalysisSellTotal,
            SavvyHelpTarget.UserColumnAnalysisPercentOfSell,
            SavvyHelpTarget.UserColumnAnalysisItemCount,
            SavvyHelpTarget.UserColumnAnalysisWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// Same page name as the other user column analysis items.
        /// </summary>
        public string HelpFilePage => "UserDefinedColumnsAnalysis.htm";
    }
}
