/*
 * Defines the copy command for spread group items. It is a thin subclass that binds the generic
 * copy base to SpreadGroupItemViewModel rows and SpreadGroupListClipboardModel clipboard data, and
 * adds only attributes and a pass-through constructor.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Spread.SpreadGroups;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroup.Actions
{
	/// <summary>
	/// These attributes tie the command to the view with this id, place it in the copy-paste ribbon
	/// group, and gate it on CopyPrivilege.
	/// </summary>
	[RibbonOwnerViewId("E078CFFD-BDEF-4A2D-B388-EEA0258EF571")]
	[RibbonGroup(RibbonGroup.CopyPaste)]
	[Privilege(typeof(CopyPrivilege))]
	public class CopyAction : CopyActionBase<SpreadGroupItemViewModel, SpreadGroupListClipboardModel>
	{
		/// <summary>
		/// Passes all four dependencies to the base constructor unchanged and in the same order.
		/// </summary>
		public CopyAction(IClientEventBroker clientEventBroker,
			IClipboardContext<SpreadGroupItemViewModel, SpreadGroupListClipboardModel> clipboardContext,
			ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
		{
		}
	}
}
