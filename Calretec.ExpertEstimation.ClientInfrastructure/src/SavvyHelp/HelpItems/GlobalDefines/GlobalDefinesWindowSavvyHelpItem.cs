/*
 * Describes the global defines window itself rather than one of its grid columns: the element type
 * is Window, and its related list covers the other global defines targets. The column items in
 * turn list this window target among their related targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.GlobalDefines
{
    public class GlobalDefinesWindowSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => GlobalDefinesSavvyDescriptions.Window;

        public SavvyHelpTarget Target => SavvyHelpTarget.GlobalDefinesWindow;

        /// <summary>
        /// Window, unlike the GridColumn items, so the title ends with the window element's
        /// description.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;

        public SavvyHelpArea Area => SavvyHelpArea.GlobalDefines;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Seven targets, leaving out this window's own target; a new list is built on every read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.GlobalDefinesIndex,
                SavvyHelpTarget.GlobalDefinesName,
                SavvyHelpTarget.GlobalDefinesValue,
                SavvyHelpTarget.GlobalDefinesDescription,
                SavvyHelpTarget.GlobalDefinesReference,
                SavvyHelpTarget.GlobalDefinesSpreadsheetNamedReference,
                SavvyHelpTarget.GlobalDefinesSpreadsheetValue,
            }
                .Select(t => new RelatedSavvyHelpTarget(t))
                .ToList();

        public string HelpFilePage => "Global_Defines_Window.htm";
    }
}
