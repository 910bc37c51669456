/*
 * Defines a ribbon command whose behavior all comes from RestoreLayoutActionBase. This subclass
 * only sets the command's ribbon placement and appearance through attributes, and passes its
 * injected services to the base constructor.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates.Actions;

/// <summary>
/// Puts the command at position 0 of the Details group and ties it to the owner view with the given
/// GUID string; also sets its caption, key tip, 16-pixel glyph and tooltip.
/// </summary>
[RibbonGroup(RibbonGroup.Details, 0)]
[RibbonOwnerViewId("105310F7-D569-4E22-9585-4632E77E264A")]
[RibbonCaption("Restore Layout")]
[RibbonKeyTip("RL")]
[RibbonGlyph("RestoreLayout", ClientInfrastructure.Content.IconSize.Size16)]
[RibbonToolTip("Restore the matrix items layout.")]
public class RestoreLayoutAction : RestoreLayoutActionBase
{
   /// <summary>
   /// Passes all four dependencies unchanged, in the same order, to the base class; this class
   /// keeps no state of its own.
   /// </summary>
   public RestoreLayoutAction(
      IClientEventBroker clientEventBroker,
      IGridLayoutManager gridLayoutManager,
      ISecurityProvider securityProvider,
      IProductEditionProvider productEditionProvider) : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
   {
   }
}
