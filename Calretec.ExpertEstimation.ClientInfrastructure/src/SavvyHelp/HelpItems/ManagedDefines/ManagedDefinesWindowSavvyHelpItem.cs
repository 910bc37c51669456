/*
 * Supplies the help-panel entry for the Managed Defines window itself. Its related targets are the
 * seven Managed Defines grid columns. Its title is built by string interpolation with
 * ToDescription, not FormatWith and GetDescription.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ManagedDefines
{
    public class ManagedDefinesWindowSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ManagedDefinesSavvyDescriptions.Window;
        public SavvyHelpTarget Target => SavvyHelpTarget.ManagedDefinesWindow;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;
        public SavvyHelpArea Area => SavvyHelpArea.ManagedDefines;

        /// <summary>
        /// The target and element-type descriptions are separated by a space with no trailing
        /// colon, unlike the column item titles.
        /// </summary>
        public string Title => $"{Target.ToDescription()} {ElementType.ToDescription()}";

        /// <summary>
        /// Includes all seven Managed Defines columns and leaves out the window target that this
        /// item represents. A new list is built on each read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.ManagedDefinesIndex,
                SavvyHelpTarget.ManagedDefinesName,
                SavvyHelpTarget.ManagedDefinesValue,
                SavvyHelpTarget.ManagedDefinesDescription,
                SavvyHelpTarget.ManagedDefinesReference,
                SavvyHelpTarget.ManagedDefinesSpreadsheetNamedReference,
                SavvyHelpTarget.ManagedDefinesSpreadsheetValue
            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }

}
