/*
 * Supplies the help-panel entry for the Index column of the Global Defines grid. It uses the same
 * fixed area, element kind and help page as the other Global Defines column items. Only the
 * content text, the target and the related list differ.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.GlobalDefines
{
    public class GlobalDefinesIndexSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => GlobalDefinesSavvyDescriptions.Index;
        public SavvyHelpTarget Target => SavvyHelpTarget.GlobalDefinesIndex;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.GlobalDefines;
        /// <summary>
        /// Built from the target and element-type descriptions, separated by a space and ending
        /// with a colon, like the other grid-column titles.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Covers every Global Defines column except Index, plus the window. Each entry is wrapped
        /// in a new RelatedSavvyHelpTarget, and a fresh list is produced on each access.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.GlobalDefinesName,
            SavvyHelpTarget.GlobalDefinesValue,
            SavvyHelpTarget.GlobalDefinesDescription,
            SavvyHelpTarget.GlobalDefinesReference,
            SavvyHelpTarget.GlobalDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.GlobalDefinesSpreadsheetValue,
            SavvyHelpTarget.GlobalDefinesWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Global_Defines_Window.htm";
    }
}
