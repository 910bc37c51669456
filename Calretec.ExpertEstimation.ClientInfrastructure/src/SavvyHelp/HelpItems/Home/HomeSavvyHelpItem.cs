/*
 * Supplies the help-panel entry for the Home window, which opens the welcome help page and lists
 * no related targets.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.Home
{
    public class HomeSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => HomeSavvyDescriptions.Home;
        public SavvyHelpTarget Target => SavvyHelpTarget.Home;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;
        public SavvyHelpArea Area => SavvyHelpArea.Home;
        /// <summary>
        /// The title is just the target description; no element type is added.
        /// </summary>
        public string Title => "{0}".FormatWith(Target.GetDescription());
        /// <summary>
        /// Projecting an empty list gives an empty, non-null list, so callers can iterate it
        /// without a null check.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>().Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        public string HelpFilePage => "Help_Welcome.htm";
    }
}
