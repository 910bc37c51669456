/*
 * Shared base for cost summary report option screens. It holds three selectable lists
 * (user-defined columns, units and carbon factors), the table of sortable columns and an item
 * filter, and keeps the options model in step with them. A derived view model calls
 * InitializeSortByOptions once, then calls LoadLookupData with each report DTO to fill the lists.
 * When a list raises DirtyChanged, its handler copies the selected unit or factor names into the
 * options model and marks the screen dirty. Column selections are only marked dirty, not copied.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Caliburn.Micro;

    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Models;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Storage;

    using Dtos.Reports;

    using Enums;
    using ExpertEstimation.Enums;

    using FeatureToggling;

    using Models.OptionModels.CostSummary;
    using Models.ReportModels.CostSummary;

    using Extensions;

    using ExpertEstimation.Attributes;
    using ExpertEstimation.Extensions;

    using Security;

    public abstract class CostSummaryReportOptionsViewModelBase
        <TOptionsModel, TReportDto>
        : ReportOptionsViewModel<TOptionsModel, TReportDto>
        where TOptionsModel: CostSummaryReportDisplayOptionsModel, new()
        where TReportDto: ReportDto
    {
        private readonly IProductEditionProvider _productEditionProvider;
        /// <summary>
        /// Maps a property name of CostSummaryReportItemModel to the display name from its
        /// CanSortByProperty attribute. It stays null until InitializeSortByOptions runs.
        /// </summary>
        private Dictionary<string, string> sortByOptions;

        private CostScheduleItemSelectionViewModel itemsFilter;

        /// <summary>
        /// Asks the provider again on every read, so the edition is not cached here.
        /// </summary>
        public bool RequiresExpressEditionOrHigher =>
            _productEditionProvider.GetEdition().IsAtLeast(Editions.Express);

        public GroupItemSelectionModel UserDefinedColumns { get; } = new GroupItemSelectionModel();

        public GroupItemSelectionModel UnitsToDisplay { get; } = new GroupItemSelectionModel();

        public GroupItemSelectionModel FactorsToDisplay { get; } = new GroupItemSelectionModel();

        protected CostSummaryReportOptionsViewModelBase(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserPreferenceStore userPreferenceStore,
            IProductEditionProvider productEditionProvider)
            : base(
                clientEventBroker,
                securityProvider,
                userPreferenceStore)
        {
            _productEditionProvider = productEditionProvider;

            // Hooked once in the constructor, so selection changes in any of the three lists reach
            // the options model and the dirty flag.
            UserDefinedColumns.DirtyChanged += UserDefinedColumnsDirtyChanged;
            UnitsToDisplay.DirtyChanged += UnitsToDisplayDirtyChanged;
            FactorsToDisplay.DirtyChanged += FactorsToDisplayDirtyChanged;
        }

        public Dictionary<string, string> SortByOptions
        {
            get => sortByOptions;
            private set
            {
                // Reference comparison, so assigning a new dictionary always raises the change
                // notice, even when its contents are the same.
                if (sortByOptions == value)
                    return;

                sortByOptions = value;
                NotifyOfPropertyChange();
            }
        }

        public CostScheduleItemSelectionViewModel ItemsFilter
        {
            get => itemsFilter;
            set
            {
                if (itemsFilter == value)
                    return;

                itemsFilter = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Builds the sort choices from the public properties of CostSummaryReportItemModel that
        /// carry CanSortByPropertyAttribute, and skips the others. The key is the property name and
        /// the value is the attribute's DisplayName.
        /// </summary>
        protected void InitializeSortByOptions()
        {
            var sortByOptionsLookup = new Dictionary<string, string>();

            typeof(CostSummaryReportItemModel)
                .GetProperties()
                .ForEach(property =>
                {
                    var attribute = property.GetCustomAttribute<CanSortByPropertyAttribute>();
                    if (attribute is null)
                        return;

                    sortByOptionsLookup[property.Name] = attribute.DisplayName;
                });

            // Published as a whole after the loop, so the view gets a single change notice.
            SortByOptions = sortByOptionsLookup;
        }

        /// <summary>
        /// Refills the three lists from the DTO. Earlier unit and factor selections are restored
        /// only when ReportOptionsLoadedFromView is true; otherwise every unit and factor starts
        /// unselected.
        /// </summary>
        protected void LoadLookupData(CostSummaryReportDto dto)
        {
            // Keys become ids and values become names, and no earlier selection is restored for
            // these columns.
            var userDefinedColumns = dto.UserDefinedColumns
                .Select(udc => new ItemSelectionModel
                {
                    Id = udc.Key,
                    Name = udc.Value,
                })
                .ToArray();
            UserDefinedColumns.Load(userDefinedColumns);

            var units = dto.Units.Select(unit =>
                new ItemSelectionModel
                {
                    Name = unit,
                    IsSelected = ReportOptionsLoadedFromView && this.ReportOptionsModel.SelectedUnits?.Contains(unit) == true
                })
                .ToArray();
            UnitsToDisplay.Load(units);

            var factors = dto.CarbonFactors.Select(factor =>
                    new ItemSelectionModel
                    {
                        Id = factor.Id,
                        Name = factor.Name,
                        IsSelected = ReportOptionsLoadedFromView && this.ReportOptionsModel.SelectedFactors?.Contains(factor.Name) == true
                    })
                .ToArray();
            FactorsToDisplay.Load(factors);
        }

        private void UserDefinedColumnsDirtyChanged(object sender, System.EventArgs e)
        {
            SetDirty();
        }

        private void UnitsToDisplayDirtyChanged(object sender, System.EventArgs e)
        {
            // Replaces the whole saved array with the names currently selected in the list.
            this.ReportOptionsModel.SelectedUnits = UnitsToDisplay.SelectedItemNames.ToArray();
            SetDirty();
        }

        private void FactorsToDisplayDirtyChanged(object sender, System.EventArgs e)
        {
            // Stores names rather than ids, and LoadLookupData matches on these same names when it
            // restores the selection.
            this.ReportOptionsModel.SelectedFactors = FactorsToDisplay.SelectedItemNames.ToArray();
            SetDirty();
        }
    }
}
