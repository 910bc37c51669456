/*
 * Holds option state for the spread allocations report and reads and writes each option through
 * the base class's ReportOptionsModel. The selected grouping decides AllocatedItemFocus. That
 * value sets the summary's first line and whether the allocations-only flag shows or is taken from
 * saved preferences. SetData applies a loaded DTO, may layer saved display options on top, and
 * then marks the view model not dirty.
 */
using System.Collections.Generic;
using System.Windows.Markup;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Enums.Reports.SpreadAllocations;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Properties;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadAllocation;

public class SpreadAllocationsReportOptionsViewModel : ReportOptionsViewModel<SpreadAllocationsDisplayOptionsModel, SpreadAllocationsReportDto>
{

  #region Properties

  public override IEnumerable<string> Summary
  {
    get
    {
      string itemFocusText = AllocatedItemFocus
        ? Resources.AllocatedCostFocus
        : Resources.DirectCostFocus;
      // The summary gives the focus line first, then the allocations-only line, then every line
      // from the base summary.
      yield return $"{"Group by"}: {itemFocusText}";
      // The flag is listed only under the OverheadAndHiddenItems grouping. Under any other
      // grouping, a set flag is left out of the summary.
      if (AllocatedItemFocus && OnlyShowItemsWithAllocations)
      {
        yield return Resources.OnlyShowItemsWithAllocations;
      }
      foreach (string msg in base.Summary)
      {
        yield return msg;
      }
    }
  }

  public SpreadAllocationsReportGrouping SelectedGrouping
  {
    get => ReportOptionsModel.SelectedGrouping;

    set
    {
      // Returning on an equal value sends no change notifications when nothing changed.
      if (Equals(SelectedGrouping, value))
        return;

      ReportOptionsModel.SelectedGrouping = value;
      // AllocatedItemFocus is computed from the grouping, so its bindings must refresh as well.
      NotifyOfPropertyChange(() => AllocatedItemFocus);
      NotifyOfPropertyChange();
    }
  }

  public bool OnlyShowItemsWithAllocations
  {
    get => ReportOptionsModel.OnlyShowItemsWithAllocations;
    set
    {
      if (Equals(OnlyShowItemsWithAllocations, value))
        return;

      ReportOptionsModel.OnlyShowItemsWithAllocations = value;
      NotifyOfPropertyChange();
    }
  }

  [DependsOn(nameof(SelectedGrouping))]
  public bool AllocatedItemFocus => ReportOptionsModel.SelectedGrouping == SpreadAllocationsReportGrouping.OverheadAndHiddenItems;

 #endregion

  #region Constructors

  public SpreadAllocationsReportOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserPreferenceStore userPreferenceStore)
    : base(clientEventBroker, securityProvider, userPreferenceStore)
  {
  }

  #endregion

  #region Overrides

  public override void SetData(SpreadAllocationsReportDto dto)
  {
    // The DTO's flag is applied first and stands unless the migration below replaces it.
    OnlyShowItemsWithAllocations = dto.OnlyShowItemsWithAllocations;
    if (ReportOptionsLoadedFromView)
    {
      SpreadAllocationsDisplayOptionsModel displayOptionsModel = _userPreferenceStore.GetOrCreate<SpreadAllocationsDisplayOptionsModel>(false);
      // General options migrate before the report-specific one, so MigrateReportOptions reads
      // SelectedGrouping after they are applied.
      MigrateGeneralReportOptions(displayOptionsModel);
      MigrateReportOptions(displayOptionsModel);
    }
    // This is cleared after all the setters above, so the loaded state starts out not dirty.
    IsDirty = false;
  }
  #endregion

  #region Private methods

  private void MigrateReportOptions(SpreadAllocationsDisplayOptionsModel displayOptionsModel)
  {
    // This goes through the property, so the bound checkbox shows the value the report uses.
    // Under any other grouping the DTO's flag stays.
    if (ReportOptionsModel.SelectedGrouping == SpreadAllocationsReportGrouping.OverheadAndHiddenItems)
    {
      // Example: with grouping OverheadAndHiddenItems, a DTO flag of false and a saved flag of
      // true, the report ends with the flag true.
      OnlyShowItemsWithAllocations = displayOptionsModel.OnlyShowItemsWithAllocations;
    }
  }

  #endregion
}
