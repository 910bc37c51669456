/*
 * Declares an abstract ribbon and button action for the Managed Defines command. Its caption,
 * glyph, key tip, F7 shortcut, Premium edition floor and privilege requirement are carried as
 * attributes, and it holds an event broker for subclasses to use.
 */
using Calretec.ExpertEstimation;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ManagedDefines;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Ribbon presentation, shortcut, edition and privilege metadata are declared once on this base
    /// class rather than on each concrete action.
    /// </summary>
    [RibbonToolTip("Edit the Cost Estimate Managed Defines.")]
    [RibbonGlyph("ManagedDefines", IconSize.S16x16)]
    [RibbonCaption("Managed Defines")]
    [MinimumProductEdition(Editions.Premium)]
    [Shortcut(
        System.Windows.Input.ModifierKeys.None,
        System.Windows.Input.Key.F7,
        false)]
    [RibbonKeyTip("MD")]
    [Privilege(typeof(ViewManagedDefinesPrivilege))]
    public abstract class ViewManagedDefinesActionBase : ReadyAwareDirectActionBase, IButtonAction, IRibbonAction
    {
        /// <summary>
        /// Assigned only in the constructor. Derived actions use this broker, since this class
        /// never calls it.
        /// </summary>
        protected readonly IClientEventBroker ClientEventBroker;

        /// <summary>
        /// Only the security and edition providers reach the base class; the broker stays here.
        /// </summary>
        protected ViewManagedDefinesActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }
    }
}
