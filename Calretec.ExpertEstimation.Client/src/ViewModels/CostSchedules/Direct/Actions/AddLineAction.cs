/*
 * Adds a blank line to the end of the direct cost schedule from the ribbon. It is shown only to
 * users who hold the direct schedule editing privilege, and it sits first in the editing group,
 * before Undo and Redo.
 */
using System.Linq;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions
{
    /// <summary>
    /// Adds a blank line at the end of the direct cost schedule; the server's inserted items
    /// message brings it to the schedule's rows.
    /// </summary>
    [Privilege(typeof(EditDirectCostSchedulePrivilege))]
    [RibbonCaption("Add Line")]
    [RibbonToolTip("Add a line at the end of the schedule.")]
    [RibbonGroup(RibbonGroup.DirectCostScheduleEditing, 0)]
    [RibbonOwnerViewId("9C7E6F6B-2063-4692-9508-CDDCF39CF11A")]
    public class AddLineAction : ReadOnlyAwareDirectActionBase, IButtonAction
    {
        /// <summary>
        /// Gives the schedule's current items and the call that adds a line.
        /// </summary>
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;

        public AddLineAction(IDirectCostScheduleProvider directCostScheduleProvider, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _directCostScheduleProvider = directCostScheduleProvider;
        }

        public override void OnExecute()
        {
            _directCostScheduleProvider.AddLine(1, _directCostScheduleProvider.Items.Select(item => item.LineNumber).DefaultIfEmpty(0).Max() + 1,
                CostEstimateCalculationMode.Quantity);
        }
    }
}
