/*
 * Builds the spread nominations report for a project by combining the spread calculation rows with
 * the direct cost schedule items and their calculation results. GetSpreadNominationsReport loads
 * the project messages, the tender number, the spread result DTOs and two item-id-keyed
 * dictionaries. It then passes them to CreateItemsReportDto. That method makes one report row per
 * spread row through CreateItemReportDto. Each row copies the spread values, adds flags and text
 * styles from the matching schedule item, and picks a highlight colour with GetHighlight. The two
 * small holder classes each pair a cost schedule item with its calculation results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Spread;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Domain.Services.Dtos;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    /// <summary>
    /// Pairs an overhead cost schedule item with its calculation result; the constructor stores
    /// both references as given without checking them.
    /// </summary>
    public class OverheadItemWithCalcResult
    {
        public OverheadItemWithCalcResult(IOverheadCostScheduleItem item, IOverheadCostScheduleItemCalculationResult calcResult)
        {
            Item = item;
            CalculationResult = calcResult;
        }

        public IOverheadCostScheduleItem Item { get; set; }
        public IOverheadCostScheduleItemCalculationResult CalculationResult { get; set; }
    }

    /// <summary>
    /// Pairs a direct cost schedule item with its calculation result and its spread result; the
    /// constructor stores all three as given.
    /// </summary>
    public class DirectItemWithCalcResult
    {
        public DirectItemWithCalcResult(IDirectCostScheduleItem item, IDirectCostScheduleItemCalculationResult calcResult, IDirectCostScheduleItemSpreadResult spreadResult)
        {
            Item = item;
            CalculationResult = calcResult;
            SpreadResult = spreadResult;
        }

        public IDirectCostScheduleItem Item { get; set; }
        public IDirectCostScheduleItemCalculationResult CalculationResult { get; set; }
        public IDirectCostScheduleItemSpreadResult SpreadResult { get; set; }
    }

    public class SpreadReportsDomainService : DomainService, ISpreadReportsDomainService
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly ISpreadResultsDtoDomainService _spreadResultsDtoDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IProjectRepository _projectRepository;

        public SpreadReportsDomainService(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            ISpreadResultsDtoDomainService spreadResultsDtoDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            IProjectRepository projectRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _spreadResultsDtoDomainService = spreadResultsDtoDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _projectRepository = projectRepository;
        }

        /// <summary>
        /// The project id comes from the request's current context, while the formatting settings
        /// come from the request body and are used only to choose row highlights.
        /// </summary>
        public GetSpreadNominationsReportResponse GetSpreadNominationsReport(RequestBase<GetSpreadNominationsReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;

            var projectMessageDtos = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;
            var project = _projectRepository.GetForRead(projectId);

            var reportDto = new SpreadNominationsReportDto(projectMessageDtos, project.TenderNumber);

            var spreadItemDtos = _spreadResultsDtoDomainService.ToDto(projectId);
            var directItemsById = _directCostScheduleRepository.GetForRead(projectId).ItemsById;
            // Both dictionaries are keyed by cost schedule item id; the calculation results are
            // read only for their summation and formula flags.
            var directItemResultsById = _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;

            var itemsReportDto = CreateItemsReportDto(spreadItemDtos, directItemsById, directItemResultsById, request.Request.FormattingSettings);
            reportDto.Items = itemsReportDto;

            return new GetSpreadNominationsReportResponse()
            {
                ReportDto = reportDto
            };
        }

        /// <summary>
        /// Rows follow the order of the spread result's DirectCostScheduleItems, so a schedule item
        /// missing from the spread results gets no row.
        /// </summary>
        private List<SpreadNominationsReportItemDto> CreateItemsReportDto(SpreadCalculationResultDto itemDtos, IDictionary<Guid, IDirectCostScheduleItem> directItemsById, IDictionary<Guid, IDirectCostScheduleItemCalculationResult> directItemResultsById, FormattingDto formattingSettings)
        {
            // Collects every non-empty EffectiveParentId, so the set holds exactly the items that
            // have children; for example children B and C of A give {A}.
            var directParentItems = directItemsById
                .Where(i => i.Value.EffectiveParentId != Guid.Empty)
                .Select(i => i.Value.EffectiveParentId)
                .ToHashSet();

            var itemResults = new List<SpreadNominationsReportItemDto>();

            foreach (var itemDto in itemDtos.DirectCostScheduleItems)
            {
                itemResults.Add(CreateItemReportDto(itemDto, directItemsById, directItemResultsById, directParentItems, formattingSettings));
            }

            return itemResults;
        }

        private SpreadNominationsReportItemDto CreateItemReportDto(SpreadCalculationItemResultDto itemDto, IDictionary<Guid, IDirectCostScheduleItem> directItemsById, IDictionary<Guid, IDirectCostScheduleItemCalculationResult> directItemResultsById, HashSet<Guid> parentIds, FormattingDto formattingSettings)
        {
            var itemReportDto = new SpreadNominationsReportItemDto()
            {
                Id = itemDto.Id,
                LineNumber = itemDto.LineNumber,
                ItemNumber = itemDto.ItemNumber,
                Description = itemDto.Description,
                Formula = itemDto.Formula,
                Quantity = itemDto.Quantity,
                Unit = itemDto.Unit,
                EstimatedRate = itemDto.EstimatedRate,
                EstimatedTotal = itemDto.EstimatedTotal,
                SellRate = itemDto.SellRate,
                SellTotal = itemDto.SellTotal,
                NominationType = itemDto.NominationType,
                NominationAmount = itemDto.NominationValue
            };

            // A spread row with no matching schedule item is returned with only the copied spread
            // values, and its flags, styles and highlight are left as the DTO initialises them.
            if (!directItemsById.ContainsKey(itemDto.Id))
            {
                return itemReportDto;
            }

            var item = directItemsById[itemDto.Id];

            // The lock, zero text and receives flags are filled only for contributing items; rows
            // for other items keep the DTO's initial values even if the spread row carries them.
            if (item.IsContributingItem)
            {
                // Any locked sell rate that is present counts as locked, including a locked rate
                // of zero.
                itemReportDto.SellRateLocked = itemDto.LockedSellRate != null;
                itemReportDto.ZeroText = itemDto.ZeroSellText;

                itemReportDto.ReceivesHidden = itemDto.ReceivesHidden;
                itemReportDto.ReceivesOverhead = itemDto.ReceivesOverhead;
                itemReportDto.ReceivesRiskAndOpportunities = itemDto.ReceivesRiskAndOpportunities;
                itemReportDto.ReceivesPreadjustments = itemDto.ReceivesPreAdjustment;
                itemReportDto.ReceivesMargin = itemDto.ReceivesMargin;
                itemReportDto.ReceivesPostadjustments = itemDto.ReceivesPostAdjustment;
            }

            itemReportDto.ContributesToTotal = item.IsContributingItem;
            itemReportDto.IsExcluded = item.ExcludedFromProject;
            itemReportDto.IsBold = item.Bold;
            itemReportDto.IsItalics = item.Italics;
            itemReportDto.IsUnderlined = item.Underline;

            // A highlight is set only when a calculation result exists, because the summation and
            // formula flags needed by GetHighlight come from it.
            if (directItemResultsById.ContainsKey(itemDto.Id))
            {
                itemReportDto.Highlight = (SerializableColor)GetHighlight(item, formattingSettings, directItemResultsById[itemDto.Id].IsSummation, directItemResultsById[itemDto.Id].IsFormula, parentIds);
            }

            return itemReportDto;
        }

        /// <summary>
        /// Returns the first colour that applies, in this order: the item's own highlight, the
        /// summation colour, the top-level parent colour, the formula colour, the child colour, and
        /// otherwise null. For example, a child item on a formula line with no highlight of its own
        /// gets the formula colour, not the child colour.
        /// </summary>
        private System.Windows.Media.Color? GetHighlight(ICostScheduleItem costScheduleItem, FormattingDto formatting, bool isSummationLine, bool isFormulaLine, HashSet<Guid> parentIds)
        {
            var highlight = costScheduleItem.Highlight;

            if (highlight != null)
            {
                return costScheduleItem.Highlight;
            }

            if (isSummationLine)
            {
                return formatting.SumHighlight;
            }

            // Only top-level parents get the parent colour; an item that has both a parent and
            // children falls through to the formula or child colour.
            if (costScheduleItem.EffectiveParentId == Guid.Empty && parentIds.Contains(costScheduleItem.Id))
            {
                return formatting.ParentHighlight;
            }

            if (isFormulaLine)
            {
                return formatting.CostScheduleFormulaHighlight;
            }

            if (costScheduleItem.EffectiveParentId != Guid.Empty)
            {
                return formatting.ChildHighlight;
            }

            return null;
        }
    }
}
