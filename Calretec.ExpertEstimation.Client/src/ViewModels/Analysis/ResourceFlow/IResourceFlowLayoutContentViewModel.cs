/*
 * Content view model for a resource flow layout. It takes result models plus a per-period flag,
 * reports that flag and its layout, and returns the grid to use.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.ResourceFlow;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ResourceFlow;

public interface IResourceFlowLayoutContentViewModel: IHaveSpecificIdUserSettings
{
  bool ShowValuePerPeriod { get; }
  ResourceFlowLayout Layout { get; }

  void SetData(IEnumerable<ResourceFlowResultModel> results, bool showPeriodValue);
  IHaveAGrid GetGridForLayout();
}

public enum ResourceFlowLayout
{
  Individual,
  Summarised,
}
