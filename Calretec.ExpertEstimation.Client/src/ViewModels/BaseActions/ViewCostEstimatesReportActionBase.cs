/*
 * Opens a direct or overhead cost estimates report for the cost schedule items the subclass
 * reports as selected. When there is no selection, a warning alert is shown instead. Otherwise it
 * builds a report configuration and hands it to the subclass's Execute. The configuration carries
 * the selected item ids and the units whose total columns are shown in the view's grid, serialized
 * as XML. ScheduleType chooses the report name and the model type names.
 */
using System;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System.Xml.Serialization;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Properties;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    [RibbonGlyph("Report")]
    public abstract class ViewCostEstimatesReportActionBase : ReadyAwareDirectActionBase
    {
        protected readonly IClientEventBroker ClientEventBroker;
        private readonly IUnitsProvider _unitsProvider;

        /// <summary>
        /// Receives the built configuration only after at least one item is selected.
        /// </summary>
        protected abstract void Execute(ReportConfigurationDto reportConfigurationToUse);
        protected abstract Guid[] GetSelectedCostScheduleItemIds();
        
        /// <summary>
        /// Set by subclasses. Any value other than DirectCostSchedule selects the overhead names
        /// and models.
        /// </summary>
        protected CostScheduleType ScheduleType;
        protected ViewCostEstimatesReportActionBase(IClientEventBroker clientEventBroker, IUnitsProvider unitsProvider, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            _unitsProvider = unitsProvider;
        }

        public override void OnExecute()
        {
            Guid[] selectedCostScheduleItemIds = GetSelectedCostScheduleItemIds();
            // A null or empty selection stops here, so Execute is never called without item ids.
            if (selectedCostScheduleItemIds.IsNullOrEmpty())
            {
                Alert.OfWarning($"{ReportName} Report", "No items are currently selected.");
                return;
            }
            
            Execute(GetReportConfiguration(selectedCostScheduleItemIds, GetVisibleUnitColumns()));
        }

        protected string ReportName => ScheduleType == CostScheduleType.DirectCostSchedule
            ? ExpertEstimation.Modules.Reports.Properties.Resources.NameDirectCostEstimatesReport
            : ExpertEstimation.Modules.Reports.Properties.Resources.NameOverheadCostEstimatesReport;
        
        protected string ReportModelType => ScheduleType == CostScheduleType.DirectCostSchedule
            ? "DirectCostEstimatesReportOptionsViewModel"
            : "OverheadCostEstimatesReportOptionsViewModel";

        protected string ReportViewModelType => ScheduleType == CostScheduleType.DirectCostSchedule
            ? "DirectCostEstimatesReportViewModel"
            : "OverheadCostEstimatesReportViewModel";

        /// <summary>
        /// Each call produces a new configuration id. The display options are stored as an XML
        /// string in SerializedModel.
        /// </summary>
        protected ReportConfigurationDto GetReportConfiguration(Guid[] selectedItems, string[] selectedUnits)
        {
            return new ReportConfigurationDto
            {
                Id = Guid.NewGuid(),
                ModelType = this.ReportModelType,
                Name = ReportName,
                ReportViewModelType= ReportViewModelType,
                LoadedDirectlyFromView = true,
                SerializedModel = GetDisplayOptionsModel(selectedItems, selectedUnits).XmlSerializeObject(),
            };
        }

        /// <summary>
        /// Both branches fill the same three properties; only the concrete model type differs with
        /// the schedule type.
        /// </summary>
        protected CostEstimatesReportDisplayOptionsModel GetDisplayOptionsModel(Guid[] selectedItemIds, string[] includedUnits)
        {
            if (ScheduleType == CostScheduleType.DirectCostSchedule)
            {
                return new DirectCostEstimatesReportDisplayOptionsModel()
                {
                    ReportTitle = ReportName,
                    SelectedItemIds = selectedItemIds,
                    SelectedUnits = includedUnits
                };
            }

            return new OverheadCostEstimatesReportDisplayOptionsModel()
            {
                ReportTitle = ReportName,
                SelectedItemIds = selectedItemIds,
                SelectedUnits = includedUnits
            };
        }

        public string[] GetVisibleUnitColumns()
        {
            // Asks the broker for the view of this action's lock scope. If that view has no grid,
            // no unit columns are found.
            var viewModel = new GetViewClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(viewModel);
            
            var view = viewModel.View as IHaveAGrid;
        
            // Maps each unit's total column caption back to the unit, for example "kg Total" to
            // "kg". Duplicate unit names make ToDictionary throw.
            var unitByUnitColumnNames =
                _unitsProvider.AllResourceUnits.ToDictionary(k => $"{k} Total", v => v);
            var unitColumns = default(string[]);

            // The grid columns are read on the UI thread. Units come back in grid column order,
            // and captions that do not match a unit total are ignored.
            Caliburn.Micro.Execute.OnUIThread(() =>
            {
                var columnContainer = view?.Grid.Columns.Where(col =>
                        unitByUnitColumnNames.ContainsKey(col.ActualColumnChooserHeaderCaption.ToString())).ToArray() ??
                                      Array.Empty<GridColumn>();

                unitColumns = columnContainer.Select(column => unitByUnitColumnNames[column.ActualColumnChooserHeaderCaption.ToString()])
                    .ToArray();
            });
            
            // If the UI-thread delegate did not assign a result, an empty array is returned
            // instead of null.
            var xx = unitColumns ?? Array.Empty<string>();
            
            return xx;
        }
    }
}
