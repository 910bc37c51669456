/*
 * Declares a copy action for overhead cost schedule rows by closing the generic copy base over the
 * row view model and its clipboard model. The class adds no logic of its own, so any copying
 * behaviour comes from the base class.
 */
using System.Runtime.CompilerServices;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Actions
{
    /// <summary>
    /// Attributes tie the action to one ribbon owner view, place it in the Grid ribbon group with
    /// value 2, require the copy overhead privilege, and mark it as not appearing on the context
    /// menu.
    /// </summary>
    [RibbonOwnerViewId("D5F8FB6E-87DB-40FF-91A4-759BA7E11024")]
    [RibbonGroup(RibbonGroup.Grid, 2)]
    [Privilege(typeof(CopyOverheadCostSchedulePrivilege))]
    [AppearsOnContextMenu(false)]
    public class CopyOverheadCostScheduleAction : CopyActionBase<OverheadCostScheduleItemViewModel, OverheadCostScheduleClipboardModel>
    {
        /// <summary>
        /// Forwards all four dependencies unchanged to the base constructor and keeps no state of
        /// its own.
        /// </summary>
        public CopyOverheadCostScheduleAction(IClientEventBroker clientEventBroker,
            IClipboardContext<OverheadCostScheduleItemViewModel, OverheadCostScheduleClipboardModel> clipboardContext, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
