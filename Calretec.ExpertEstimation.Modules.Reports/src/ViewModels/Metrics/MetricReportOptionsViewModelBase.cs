/*
 * Holds the selectable metric list shared by the metric report option view models. SetData
 * rebuilds the list from each loaded report DTO and keeps the previous selection. When options
 * were loaded from a view, it applies the saved selected ids and migrates stored preferences
 * instead. AreAllMetricsSelected reads and bulk-sets selection across the list. The
 * _selectionUpdating guard keeps item-change handling from re-entering while a bulk update or
 * notification runs. Item changes mark the options dirty, and SetData clears that flag once
 * loading finishes.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Metrics;
using Calretec.ExpertEstimation.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics
{
    public abstract class MetricReportOptionsViewModelBase<TOptionsModel, TDto, TChildDto> : ReportOptionsViewModel<TOptionsModel, TDto>
        where TOptionsModel : MetricReportDisplayOptionsModelBase, new()
        where TDto : MetricReportDtoBase<TChildDto>
        where TChildDto : IMetricReportItemDto
    {
        /// <summary>
        /// True while UpdateSelection runs its action; any nested UpdateSelection call in that time
        /// does nothing.
        /// </summary>
        bool _selectionUpdating;

        public BindableCollectionEx<ItemSelectionModel> Metrics { get; } = new (true);
        
        /// <summary>
        /// Setting null goes through GetValueOrDefault and so deselects every metric.
        /// </summary>
        public bool? AreAllMetricsSelected
        {
            get => Metrics?.TristateAll(item => item.IsSelected);
            set
            {
                if (Equals(AreAllMetricsSelected, value))
                    return;

                // Item changes raised during the bulk set reach MetricsChanged, but its
                // notification is skipped under the guard. Its SetDirty call still runs, and the
                // single notification comes next.
                UpdateSelection(() => Metrics.ForEach(item => item.IsSelected = value.GetValueOrDefault()));
                NotifyOfPropertyChange();
            }
        }

        public void SetData(TDto dto, bool usingReportConfiguration)
        {
            // Selected ids are captured before the list is replaced, so the choices survive a
            // reload.
            var selectedMetricIds = Metrics.SelectWhere(metric => metric.IsSelected == false ? default(Guid?) : metric.Id);

            // On the first load, when the list is still empty, every metric starts selected. After
            // that only previously selected ids stay selected. For example, with A selected and B
            // not, a reload of A, B and a new C selects only A.
            var metrics = dto.Metrics.Select(metric => new ItemSelectionModel
            {
                Id = metric.MetricId,
                Name = metric.MetricName,
                IsSelected = Metrics.IsNullOrEmpty() || selectedMetricIds.Contains(metric.MetricId),
                IsEnabled = true
            }).ToArray();
            
            // Options loaded from a view override the carried-over selection. A null
            // SelectedItemIds deselects everything. Stored preferences then migrate both general
            // and report-specific options.
            if (ReportOptionsLoadedFromView)
            {
                foreach (var metric in metrics)
                    metric.IsSelected = ReportOptionsModel.SelectedItemIds?.Contains(metric.Id) ?? false;

                var userPreferences = _userPreferenceStore.GetOrCreate<TOptionsModel>(false);
                
                MigrateGeneralReportOptions(userPreferences);
                MigrateReportOptions(userPreferences);
            }
            
            // The list is replaced only after every item's selection is final.
            Metrics.ReplaceAndUpdateWith(metrics);
            NotifyOfPropertyChange(() => AreAllMetricsSelected);
            // Cleared last so that loading does not itself leave the options marked as changed.
            IsDirty = false;
        }

        /// <summary>
        /// Overrides should call this first so the title is copied along with their own fields.
        /// </summary>
        protected virtual void MigrateReportOptions(TOptionsModel options)
        {
            ReportOptionsModel.ReportTitle = options.ReportTitle;
        }

        protected MetricReportOptionsViewModelBase(
            IClientEventBroker clientEventBroker,
            IUserPreferenceStore userPreferenceStore,
            ISecurityProvider securityProvider) : base(
            clientEventBroker, securityProvider, userPreferenceStore)
        {
            // Every item change flows into MetricsChanged for the lifetime of this view model.
            Metrics.ItemChanged += MetricsChanged;
        }

        /// <summary>
        /// Refreshes the tri-state property under the guard and marks the options dirty.
        /// </summary>
        void MetricsChanged(object sender, NotifyCollectionItemChangeEventArgs<ItemSelectionModel> e)
        {
            UpdateSelection(() => NotifyOfPropertyChange(() => AreAllMetricsSelected));
            SetDirty();
        }

        void UpdateSelection(Action action)
        {
            if (_selectionUpdating)
                return;

            _selectionUpdating = true;
            action.Invoke();
            _selectionUpdating = false;
        }
    }
}
