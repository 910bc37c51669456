/*
 * Provides the help entry for the spreadsheet named-reference grid column of the global defines
 * area. Its title is derived from the target and element type descriptions, and it names seven
 * related targets, all recomputed on each read.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.GlobalDefines
{
    public class GlobalDefinesSpreadsheetNamedReferenceSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => GlobalDefinesSavvyDescriptions.NamedCell;

        public SavvyHelpTarget Target => SavvyHelpTarget.GlobalDefinesSpreadsheetNamedReference;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.GlobalDefines;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Names six other global defines targets and then the window, in written order, as a new
        /// list each time it is read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.GlobalDefinesIndex,
                SavvyHelpTarget.GlobalDefinesName,
                SavvyHelpTarget.GlobalDefinesValue,
                SavvyHelpTarget.GlobalDefinesDescription,
                SavvyHelpTarget.GlobalDefinesReference,
                SavvyHelpTarget.GlobalDefinesSpreadsheetValue,
                SavvyHelpTarget.GlobalDefinesWindow,
            }
                .Select(t => new RelatedSavvyHelpTarget(t))
                .ToList();

        /// <summary>
        /// This is the same page as the other global defines items.
        /// </summary>
        public string HelpFilePage => "Global_Defines_Window.htm";
    }
}
