/*
 * Holds the options for the user-defined columns report: which user column to show and which units
 * to show. SetData rebuilds the column list from the report data, keeps the previous column choice
 * when it still exists, and loads the unit checklist. Picking a column or changing the units marks
 * the options dirty, and unit changes are copied into ReportOptionsModel.SelectedUnits. Summary
 * builds the lines describing the current choices, followed by the base class lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.UserColumns;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.UserColumns;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.UserColumns
{
    public class UserDefinedColumnsReportOptionsViewModel
        : ReportOptionsViewModel<UserDefinedColumnsReportDisplayOptionsModel, UserDefinedColumnsReportDto>
    {
        public delegate UserDefinedColumnsReportOptionsViewModel Factory();

        private UserDefinedColumnViewModel _selectedUserDefinedColumn;
        private IEnumerable<UserDefinedColumnViewModel> _userDefinedColumns;

        public GroupItemSelectionModel UnitsToDisplay { get; } = new();

        public UserDefinedColumnsReportOptionsViewModel(
            IClientEventBroker        clientEventBroker,
            ISecurityProvider         securityProvider,
            IUserPreferenceStore userPreferenceStore)
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            // Each change to the unit checklist is copied into the options model by the handler at
            // the end of this class.
            UnitsToDisplay.DirtyChanged += UnitsToDisplayDirtyChanged;
        }

        public IEnumerable<UserDefinedColumnViewModel> UserDefinedColumns
        {
            get => _userDefinedColumns;
            set
            {
                if (_userDefinedColumns == value) return;
                _userDefinedColumns = value;
                NotifyOfPropertyChange();
            }
        }

        public UserDefinedColumnViewModel SelectedUserDefinedColumn
        {
            get => _selectedUserDefinedColumn;
            set
            {
                if (_selectedUserDefinedColumn == value) return;
                
                _selectedUserDefinedColumn = value;
                NotifyOfPropertyChange();
                // SetData resets IsDirty after it selects a column, so only a choice the user
                // makes leaves the options dirty.
                SetDirty();
            }
        }

        public override IEnumerable<string> Summary
        {
            get
            {
                if (UserDefinedColumns.None())
                {
                    yield return Resources.NoUserColumnsDefinedMessage;
                }
                else if(SelectedUserDefinedColumn != null)
                {
                    yield return SelectedUserDefinedColumn.Name + " selected";
                }
                
                // Gives a line such as "2/5 units selected" when units have been loaded.
                if(UnitsToDisplay != null && UnitsToDisplay.Items.Any())
                {
                    yield return
                        $"{UnitsToDisplay.Items.Count(u => u.IsSelected)}/{UnitsToDisplay.Items.Count} units selected";
                }

                foreach (string item in base.Summary)
                {
                    yield return item;
                }
            }
        }

        public override void SetData(UserDefinedColumnsReportDto dto)
        {
            // The Id is read before the list is replaced, because the new column view models are
            // new objects that the old selection cannot match.
            var currentSelectedId = GetSelectedUserDefinedColumnId();

            UserDefinedColumns = dto.UserDefinesdColumnNamesById
                .Select(kvp => new UserDefinedColumnViewModel
                {
                    Id = kvp.Key,
                    Name = kvp.Value
                })
                .OrderBy(uc => uc.Name)
                .ToList();

            if (ReportOptionsLoadedFromView)
            {
                var currentModel = _userPreferenceStore.GetOrCreate<UserDefinedColumnsReportDisplayOptionsModel>(false);
                MigrateGeneralReportOptions(currentModel);
            }

            if (UserDefinedColumns.Any())
            {
                var id = currentSelectedId;
                // If there is no stored Id, or the stored column no longer exists, the first
                // column by name is used. The First call below is therefore always given an Id
                // that exists.
                if (currentSelectedId == Guid.Empty || UserDefinedColumns.None(uc => uc.Id == id))
                {
                    currentSelectedId = UserDefinedColumns.First().Id;
                }

                SelectedUserDefinedColumn = UserDefinedColumns.First(s => s.Id == currentSelectedId);
            }
            else
            {
                SelectedUserDefinedColumn = null;
            }

            // The unit lookups load after the options migration, since GetUnitSelectionModel reads
            // ReportOptionsModel.SelectedUnits.
            LoadLookupData(dto);

            // Clears the dirty flag set when the column was selected above, so loading data alone
            // does not count as a user edit.
            IsDirty = false;
        }

        private void LoadLookupData(UserDefinedColumnsReportDto dto)
        {
            // When there are no column values the unit checklist keeps its previous contents.
            if (dto.UserDefinedColumnReportDto?.UserColumnValues == null) return;

            // Units are the distinct UnitQuantities keys across all rows, sorted. Rows keyed {m,
            // kg} and {kg} give kg, m.
            var unitSelectionModels = dto.UserDefinedColumnReportDto.UserColumnValues
                .SelectMany(resultReportDto => resultReportDto.UnitQuantities.Keys)
                .Distinct()
                .OrderBy(unit => unit)
                .Select(unit => GetUnitSelectionModel(unit, ReportOptionsModel.SelectedUnits))
                .ToArray();

            UnitsToDisplay.Load(unitSelectionModels);
        }

        private ItemSelectionModel GetUnitSelectionModel(string unit, string[] selectedUnits)
        {
            // Units start unselected unless the options came from the view and the saved list
            // names them.
            bool isSelected = 
                ReportOptionsLoadedFromView
                && selectedUnits != null
                && selectedUnits.Contains(unit);

            return new ItemSelectionModel
            {
                Name = unit,
                IsSelected = isSelected
            };
        }

        /// <summary>
        /// When no column is selected, or the selected one has an empty Id, the saved
        /// SelectedColumnId is used, then Guid.Empty. This lets the saved choice apply on the first
        /// SetData.
        /// </summary>
        public Guid GetSelectedUserDefinedColumnId() => 
            SelectedUserDefinedColumn == null || SelectedUserDefinedColumn.Id == Guid.Empty
                ? (ReportOptionsModel.SelectedColumnId ?? Guid.Empty)
                : SelectedUserDefinedColumn.Id;

        private void UnitsToDisplayDirtyChanged(object sender, EventArgs e)
        {
            ReportOptionsModel.SelectedUnits = UnitsToDisplay.SelectedItemNames.ToArray();
            SetDirty();
        }
    }
}
