/*
 * Assembles the rows for the margins section into a fixed-size array. The project margin rows come
 * first, then eight rows in a set order, each from its own factory, all parented to parentId. The
 * result is returned as a read-only wrapper.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Other.ItemFactory;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
  public class WithoutSellRatesStrategy : IWithoutSellRatesStrategy
  {
    private readonly IProjectMarginsItemFactory _projectMarginsItemFactory;
    private readonly IDirectItemFactory _directItemFactory;
    private readonly IOverheadItemFactory _overheadItemFactory;
    private readonly IRiskAndOpportunityItemFactory _riskAndOpportunityItemFactory;
    private readonly IPreadjustmentItemFactory _preadjustmentItemFactory;
    private readonly IProvisionalSumItemFactory _provisionalSumItemFactory;
    private readonly IDirectSpecificMarginItemFactory _directSpecificMarginItemFactory;
    private readonly IOverheadSpecificMarginItemFactory _overheadSpecificMarginItemFactory;
    private readonly IMarginAdjustmentItemFactory _marginAdjustmentItemFactory;

    public WithoutSellRatesStrategy(IProjectMarginsItemFactory projectMarginsItemFactory, IDirectItemFactory directItemFactory, IOverheadItemFactory overheadItemFactory, IRiskAndOpportunityItemFactory riskAndOpportunityItemFactory, IPreadjustmentItemFactory preadjustmentItemFactory, IProvisionalSumItemFactory provisionalSumItemFactory, IDirectSpecificMarginItemFactory directSpecificMarginItemFactory, IOverheadSpecificMarginItemFactory overheadSpecificMarginItemFactory, IMarginAdjustmentItemFactory marginAdjustmentItemFactory)
    {
      _projectMarginsItemFactory = projectMarginsItemFactory;
      _directItemFactory = directItemFactory;
      _overheadItemFactory = overheadItemFactory;
      _riskAndOpportunityItemFactory = riskAndOpportunityItemFactory;
      _preadjustmentItemFactory = preadjustmentItemFactory;
      _provisionalSumItemFactory = provisionalSumItemFactory;
      _directSpecificMarginItemFactory = directSpecificMarginItemFactory;
      _overheadSpecificMarginItemFactory = overheadSpecificMarginItemFactory;
      _marginAdjustmentItemFactory = marginAdjustmentItemFactory;
    }


    public IReadOnlyCollection<SummaryItemDto> Create(AnalysisContext context, int parentId)
    {
      var marginItems = _projectMarginsItemFactory.Create(context, parentId);

      var i = 0;
      // The size is the margin row count plus one slot for each of the eight fixed factories. With
      // 3 margin rows the array holds 11: margins at 0–2, the direct row at 3 and the margin
      // adjustment row at 10. The literal 8 must match the number of fixed factory calls below.
      var items = new SummaryItemDto[8 + marginItems.Count];

      foreach (var marginItem in marginItems)
      {
        items[i] = marginItem;
        i++;
      }

      items[i] = _directItemFactory.Create(context, parentId);
      i++;
      items[i] = _overheadItemFactory.Create(context, parentId);
      i++;
      items[i] = _riskAndOpportunityItemFactory.Create(context, parentId);
      i++;
      items[i] = _preadjustmentItemFactory.Create(context, parentId);
      i++;
      items[i] = _provisionalSumItemFactory.Create(context, parentId);
      i++;
      items[i] = _directSpecificMarginItemFactory.Create(context, parentId);
      i++;
      items[i] = _overheadSpecificMarginItemFactory.Create(context, parentId);
      i++;
      // The index is not advanced after this last write, since i already points at the final slot.
      items[i] = _marginAdjustmentItemFactory.Create(context, parentId);
      
      // Array.AsReadOnly wraps the array without copying it.
      return Array.AsReadOnly(items);
    }
  }
}
