/*
 * Declares a copy button action over direct cost schedule item view models and their clipboard
 * model, taking all its behaviour from the generic copy base class. Its attributes set a
 * privilege, a ribbon group, an owner view and a context-menu flag of false. The constructor only
 * passes its services on to the base.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions
{
    /// <summary>
    /// The privilege, group position 2 and view identifier are declarative data read elsewhere;
    /// this class never uses them itself.
    /// </summary>
    [PrivilegeAttribute(typeof(CopyDirectCostSchedulePrivilege))]
    [RibbonGroup(RibbonGroup.OperationGroup, 2)]
    [RibbonOwnerViewId("9C7E6F6B-2063-4692-9508-CDDCF39CF11A")]
    [AppearsOnContextMenu(false)]
    public class CopyDirectCostScheduleAction : CopyActionBase<DirectCostScheduleItemViewModel, DirectCostScheduleClipboardModel>, IButtonAction
    {
        /// <summary>
        /// The broker, clipboard context and the security and edition providers all go straight to
        /// the base in the same order, so the two signatures must change together.
        /// </summary>
        public CopyDirectCostScheduleAction(IClientEventBroker clientEventBroker, 
                                            IClipboardContext<DirectCostScheduleItemViewModel, DirectCostScheduleClipboardModel> clipboardContext, 
                                            ISecurityProvider securityProvider,
                                            IProductEditionProvider productEditionProvider) 
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }       
    }
}
