/*
 * Supplies the help-panel entry for the Reference column of the Global Defines grid. Its content
 * comes from the Global Defines description text, and it points to the shared Global Defines
 * window help page. The related targets are built on demand from a fixed set of enum values.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.GlobalDefines
{
    public class GlobalDefinesReferenceSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => GlobalDefinesSavvyDescriptions.Reference;
        public SavvyHelpTarget Target => SavvyHelpTarget.GlobalDefinesReference;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.GlobalDefines;
        /// <summary>
        /// Follows the column-heading pattern: the two descriptions separated by a space, with a
        /// closing colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Contains the six other Global Defines columns and the window, with Reference left out.
        /// Each read makes a new list of new wrapper objects.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.GlobalDefinesIndex,
            SavvyHelpTarget.GlobalDefinesName,
            SavvyHelpTarget.GlobalDefinesValue,
            SavvyHelpTarget.GlobalDefinesDescription,
            SavvyHelpTarget.GlobalDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.GlobalDefinesSpreadsheetValue,
            SavvyHelpTarget.GlobalDefinesWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Global_Defines_Window.htm";
    }
}
