/*
 * Defines the ribbon copy action for cash flow scenarios by closing CopyActionBase over
 * CashFlowScenarioModel and CashFlowScenarioListClipboardModel; the type adds no logic of its own.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CashFlow.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarios.Actions
{
    /// <summary>
    /// The attributes tie the action to a ribbon owner view by identifier, mark it with
    /// CopyCashFlowScenariosPrivilege, and put it in ribbon group Сервис with 0 as its second
    /// argument.
    /// </summary>
    [RibbonOwnerViewId("6713C408-37FD-4CAE-BFEF-977BC3E07542")]
    [Privilege(typeof(CopyCashFlowScenariosPrivilege))]
    [RibbonGroup(RibbonGroup.Сервис, 0)]
    public class CopyAction : CopyActionBase<CashFlowScenarioModel, CashFlowScenarioListClipboardModel>
    {
        /// <summary>
        /// Hands all four dependencies unchanged to the base; the clipboard context's generic
        /// arguments must match the base class's.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker,
            IClipboardContext<CashFlowScenarioModel, CashFlowScenarioListClipboardModel> clipboardContext,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
