/*
 * Specialises LinkNameCellActionBase for the overhead cost schedule by supplying the data it needs
 * from one schedule item. SetScheduleItemId must come first. ResolveTokenisedNameCellReference and
 * GetKnownVariables then both look that item up in the overhead cost schedule provider and read
 * the schedule user columns. Resolution packs the define, the item and a column id-to-reference
 * map into a context for the base ResolveNamedCells. GetKnownVariables turns the item's fields and
 * user column values into brace-wrapped token names mapped to their values.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts
{
    [RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    [RibbonGroup(RibbonGroup.OverheadCostsDefinesNamedCells, 1)]
    public class LinkNameCellAction : LinkNameCellActionBase
    {
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IUserColumnsProvider _userColumnsProvider;
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;
        /// <summary>
        /// Shared by both lookup methods. It holds the Guid default until SetScheduleItemId stores
        /// a real id.
        /// </summary>
        private Guid _costScheduleItemId;
        /// <summary>
        /// Keeps three providers for its own lookups and passes the rest to the base, reordered,
        /// with the tokenised resolution service and true. The quotation comparison variant passes
        /// null and false instead.
        /// </summary>
        public LinkNameCellAction(
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            IUserColumnsProvider userColumnsProvider,
            IModalDialogProvider modalDialogProvider,
            IProjectAttachmentsProvider projectAttachmentProvider, 
            IOverheadCostScheduleProvider overheadCostScheduleProvider,
            ITokenisedNameCellResolutionService tokenisedNameCellResolutionService,
            SelectSpreadsheetNameCellViewModel.Factory selectSpreadSheetNameCellViewModelFactory, 
            ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker) : base(
            modalDialogProvider,
            projectAttachmentProvider,
            selectSpreadSheetNameCellViewModelFactory,
            securityProvider,
            productEditionProvider,
            clientEventBroker,
            tokenisedNameCellResolutionService,
            true)
        {
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _userColumnsProvider = userColumnsProvider;
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
        }

        protected override void ResolveTokenisedNameCellReference(ManagedDefineViewModel managedDefine)
        {
            // FirstOrDefault yields null when no item has the id, and that null is passed into the
            // context as is.
            var scheduleItem = _overheadCostScheduleProvider.Items.FirstOrDefault(i => i.Id == _costScheduleItemId);
            // ToDictionary throws if two schedule user columns share an Id.
            var userColumnNamesById = _userColumnsProvider.ScheduleUserColumns.ToDictionary(k => k.Id, v => v.Reference);
            // The define is converted to a DTO inside a one-element array, and the context is
            // tagged as the overhead cost schedule.
            var resolutionContext = new ManagedDefineNamedCellResolutionContext(
                 _currentProjectInformationProvider.ProjectId,
                 new[] { managedDefine.ToDto() },
                 scheduleItem,
                 CostScheduleType.OverheadCostSchedule,
                 userColumnNamesById);

            ResolveNamedCells(managedDefine, resolutionContext);
        }
        public override Dictionary<string, string> GetKnownVariables()
        {
            var scheduleItem = _overheadCostScheduleProvider.Items.FirstOrDefault(i => i.Id == _costScheduleItemId);

            // With no matching item, an empty map is returned rather than null.
            if (scheduleItem.IsNull())
            {
                return new Dictionary<string, string>();
            }

            // Built-in tokens go in first, so they win over any user column whose reference forms
            // the same token.
            var knownVariables = new Dictionary<string, string>
            {
                { "{LineNumber}", scheduleItem?.LineNumber.ToString() },
                { "{ItemNumber}", scheduleItem?.ItemNumber },
                { "{Unit}", scheduleItem?.Unit }
            };
            var userColumnReferenceById = _userColumnsProvider.ScheduleUserColumns.ToDictionary(k => k.Id, v => v.Reference);
            // Values whose key matches no schedule column id are skipped, and for columns sharing
            // a reference the first value seen is kept. For example, reference Rate with value
            // 12.5 adds "{Rate}" mapped to "12.5".
            scheduleItem.UserColumnValues.ForEach(userColumnValueKvp =>
            {
                if (userColumnReferenceById.ContainsKey(userColumnValueKvp.Key))
                {
                    // The triple braces produce one literal brace on each side of the reference.
                    var variableName = $"{{{userColumnReferenceById[userColumnValueKvp.Key]}}}";
                    if (!knownVariables.ContainsKey(variableName))
                    {
                        knownVariables.Add(variableName, userColumnValueKvp.Value);
                    }
                }
            });

            return knownVariables;
        }

        public void SetScheduleItemId(Guid id)
        {
            _costScheduleItemId = id;
        }
    }
}
