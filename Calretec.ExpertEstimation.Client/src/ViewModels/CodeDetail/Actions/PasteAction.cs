/*
 * Binds the generic paste base to code view models and code clipboard models for the code-detail
 * ribbon. The action needs PastePrivilege to run. While it works it runs in the background with a
 * "Pasting..." message and blocks user interaction. The clipboard context and clipboard manager
 * supplied by dependency injection are forwarded unchanged to the base, which does the pasting.
 * Apart from that, this class only supplies a title.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CodeSets.Codes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;
using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;

[RibbonGroup(RibbonGroup.TopPane, 1)]
[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
[ExecutesInBackground("Pasting...", AllowInteraction = false)]
[Privilege(typeof(PastePrivilege))]
public class PasteAction : PasteActionBase<CodeViewModel, CodeClipboardModel>
{
	/// <summary>
	/// The constructor stores nothing itself; all six dependencies go to PasteActionBase in the
	/// order it declares them.
	/// </summary>
	public PasteAction(IClientEventBroker clientEventBroker,
		IResourceProvider resourceProvider,
		IClipboardContext<CodeViewModel, CodeClipboardModel> clipboardContext,
		ISecurityProvider securityProvider,
		IProductEditionProvider productEditionProvider,
		IClipboardManager clipboardManager) : base(clientEventBroker,
		resourceProvider,
		clipboardContext,
		securityProvider,
		productEditionProvider,
		clipboardManager)
	{
	}

	/// <summary>
	/// Gives the base's AlertTitle the localized Codes resource string instead of a fixed literal.
	/// </summary>
	protected override string AlertTitle => Resources.Codes;
}
