/*
 * Provides the copy command for cost-estimate lines by closing the generic CopyActionBase over
 * CostEstimateLineViewModel and CostEstimateDetailsClipboardModel. Copying goes through the
 * injected clipboard context of those same two types, so lines copied here are held as that
 * clipboard model. The base supplies the behaviour; this class supplies only the type arguments,
 * the ribbon placement and the required privilege.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Resources.GroupResource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// ResourcesBasicActionsGroup is a different group from ResourcesBasicActions, which the add,
    /// insert, edit and clone actions use.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesBasicActionsGroup, 1)]
    [Privilege(typeof(CopyCostEstimatePrivilege))]
    public class CopyGroupResourceCostEstimateAction : CopyActionBase<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>, IButtonAction, IRibbonAction
    {
        public CopyGroupResourceCostEstimateAction(IClientEventBroker clientEventBroker,
                                                   IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
                                                   ISecurityProvider securityProvider,
                                                   IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
