/*
 * Provides the help entry for the Name grid column of the Managed Defines area. It points readers
 * to the sibling columns and to the shared window page.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ManagedDefines
{
    public class ManagedDefinesNameSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ManagedDefinesSavvyDescriptions.Name;

        public SavvyHelpTarget Target => SavvyHelpTarget.ManagedDefinesName;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.ManagedDefines;

        /// <summary>
        /// The title is formatted from the target description and the element type description,
        /// with a colon at the end.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Rebuilt on every access, so the list is never shared between callers. It skips only the
        /// Name target, which keeps an item from linking to itself.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ManagedDefinesIndex,
            SavvyHelpTarget.ManagedDefinesValue,
            SavvyHelpTarget.ManagedDefinesDescription,
            SavvyHelpTarget.ManagedDefinesReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetValue,
            SavvyHelpTarget.ManagedDefinesWindow,
        }
        .Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        /// <summary>
        /// Shares the same help page as the other Managed Defines column entries.
        /// </summary>
        public string HelpFilePage => "Managed_Defines_Window.htm";
    }
}
