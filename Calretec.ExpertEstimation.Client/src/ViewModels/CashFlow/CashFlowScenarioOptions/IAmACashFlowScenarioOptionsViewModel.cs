/*
 * A cash flow scenario options page is a child page within a lock scope that handles three request
 * messages through Caliburn.Micro's IHandle. It exposes header text and an editing flag, validates
 * itself, and reloads from an options model.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;

public interface IAmACashFlowScenarioOptionsViewModel : INotifyPropertyChanged, IHaveLockScope, IAmAChildPage,
  IHandle<CanSaveClientRequest>,
  IHandle<CashFlowScenarioOptionsDataToSaveClientRequest>,
  IHandle<ChangeIsEditingClientRequest>
{
  string HeaderText { get; }
  bool IsEditing { get; set; }

  bool IsValid();
  void RefreshData(CashFlowScenarioOptionsModel options);
}

/// <summary>
/// Metadata that ties an options view model to one section.
/// </summary>
public interface IAmCashFlowScenarioOptionsViewModelMetadata
{
  CashFlowScenarioOptionsSection Section { get; }
}
