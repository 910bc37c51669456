/*
 * Links a managed define in the direct cost view to a spreadsheet name cell, resolving its tokens
 * against one direct cost schedule item. SetScheduleItemId stores the item id.
 * ResolveTokenisedNameCellReference and GetKnownVariables each look that item up again in the
 * direct cost schedule provider and map user column ids to references. Resolution passes a context
 * built from these to the base ResolveNamedCells. GetKnownVariables turns the item's fields and
 * user column values into braced token names with their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewSpreadsheets, 1)]
    public class LinkNameCellAction : LinkNameCellActionBase
	{
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        /// <summary>
        /// Source of the schedule user columns whose ids are mapped to references in both lookups.
        /// </summary>
        private readonly IUserColumnsProvider _userColumnsProvider;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
		private Guid _costScheduleItemId;

        public LinkNameCellAction(ICurrentProjectInformationProvider currentProjectInformationProvider, IUserColumnsProvider userColumnsProvider,
            IModalDialogProvider modalDialogProvider, IProjectAttachmentsProvider projectAttachmentProvider, IDirectCostScheduleProvider directCostScheduleProvider, 
            ITokenisedNameCellResolutionService tokenisedNameCellResolutionService, SelectSpreadsheetNameCellViewModel.Factory selectSpreadSheetNameCellViewModelFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
			IClientEventBroker clientEventBroker)
            : base(modalDialogProvider, projectAttachmentProvider, selectSpreadSheetNameCellViewModelFactory, securityProvider, productEditionProvider, clientEventBroker, tokenisedNameCellResolutionService, true)
        {
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _userColumnsProvider = userColumnsProvider;
            _directCostScheduleProvider = directCostScheduleProvider;
        }

        protected override void ResolveTokenisedNameCellReference(ManagedDefineViewModel managedDefine)
        {
            // FirstOrDefault leaves the item null when no item has the stored id, and that null
            // goes into the context unchanged.
            var selectedScheduleItem = _directCostScheduleProvider.Items.FirstOrDefault(i => i.Id == _costScheduleItemId);
            // ToDictionary throws if two user columns share an id.
            var userColumns = _userColumnsProvider.ScheduleUserColumns.ToDictionary(k => k.Id, v => v.Reference);
            var managedDefineNamedCellResolutionContext = new ManagedDefineNamedCellResolutionContext(_currentProjectInformationProvider.ProjectId, new[] { managedDefine.ToDto() }, selectedScheduleItem, CostScheduleType.DirectCostSchedule, userColumns);
            ResolveNamedCells(managedDefine, managedDefineNamedCellResolutionContext);
        }

        /// <summary>
        /// Example: take an item with line number 7, item number A1 and unit m, one value under a
        /// user column with reference Depth set to 3, and one value under an id with no column. The
        /// result has four entries: the three braced built-in keys, plus braced Depth mapped to 3.
        /// The unmatched value is dropped.
        /// </summary>
        public override Dictionary<string, string> GetKnownVariables()
        {
            var selectedScheduleItem = _directCostScheduleProvider.Items.FirstOrDefault(i => i.Id == _costScheduleItemId);

            // With no selected item, callers get an empty dictionary rather than null.
            if (selectedScheduleItem.IsNull())
            {
                return new Dictionary<string, string>();
            }

            var knownVariables = new Dictionary<string, string>()
            {
                {BraceEncapsulate(LineNumber), selectedScheduleItem?.LineNumber.ToString() },
                {BraceEncapsulate(ItemNumber), selectedScheduleItem?.ItemNumber },
                {BraceEncapsulate(Unit), selectedScheduleItem?.Unit },
            };

            var userColumnReferenceById = _userColumnsProvider.ScheduleUserColumns
            .ToDictionary(k => k.Id, v => v.Reference);

            selectedScheduleItem!.UserColumnValues
                .ForEach(
                    userColumnValueKvp =>
                    {
                        // Values whose id is not among the schedule user columns are skipped.
                        if (userColumnReferenceById.ContainsKey(userColumnValueKvp.Key))
                        {
                            var reference = BraceEncapsulate(userColumnReferenceById[userColumnValueKvp.Key]);
                            // The first entry for a key wins. A user column whose braced reference
                            // equals a built-in key therefore leaves the built-in value in place
                            // instead of making Add throw.
                            if (!knownVariables.ContainsKey(reference))
                            {
                                knownVariables.Add(reference, userColumnValueKvp.Value);
                            }
                        }
                    });

            return knownVariables;
        }

		/// <summary>
		/// Call this with the chosen item's id before resolution or GetKnownVariables, because both
		/// read the id stored here.
		/// </summary>
		public void SetScheduleItemId(Guid id)
		{
			_costScheduleItemId = id;
		}
	}
}
