/*
 * Provides the copy command for carbon factors by specializing CopyActionBase to
 * CarbonFactorViewModel items and the CarbonFactorsClipboardModel clipboard format; the class adds
 * no members beyond its constructor.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Carbon.CarbonFactors;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonFactors.Actions;

/// <summary>
/// These attributes place the action in the ribbon's Clipboard group at order 30, require the
/// CopyCarbonFactorsPrivilege, and link it to the owner view with this identifier.
/// </summary>
[RibbonGroup(RibbonGroup.Clipboard, 30)]
[Privilege(typeof(CopyCarbonFactorsPrivilege))]
[RibbonOwnerViewId("3A290067-D0A5-451B-A86E-955B93B98A9F")]
public sealed class CopyAction : CopyActionBase<CarbonFactorViewModel, CarbonFactorsClipboardModel>
{
    /// <summary>
    /// Passes every dependency unchanged to the base class, so the clipboard context must use the
    /// same view model and clipboard model pair as the base class.
    /// </summary>
    public CopyAction(
        IClientEventBroker clientEventBroker,
        IClipboardContext<CarbonFactorViewModel, CarbonFactorsClipboardModel> clipboardContext,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
    { }
}
