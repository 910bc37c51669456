/*
 * Builds a project summary analysis as a flat list of summary items for one project. CreateContext
 * validates the analysis options and loads the project's five aggregates into one AnalysisContext
 * that every strategy shares. The strategies first generate items in ascending Order, then roll
 * child values up in descending Order. After that, each item's share of its parent's total is
 * computed. The items are then published sorted by Id, and zero-value branches can be pruned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectSummary;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    /// <summary>
    /// Items in the context form a tree linked by ParentId, and the item with Id 0 acts as the
    /// root.
    /// </summary>
    public class ProjectSummaryAnalysisDomainService : DomainService, IProjectSummaryAnalysisDomainService
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IMarginSettingsRepository _marginSettingsRepository;
        private readonly IMarginResultsRepository _marginResultsRepository;
        /// <summary>
        /// Every injected strategy runs for every request, and each strategy's Order value sets its
        /// turn in both passes.
        /// </summary>
        private readonly IEnumerable<IGenerateProjectSummaryAnalysisValue> _generationStrategies;

        public ProjectSummaryAnalysisDomainService(
            IProjectRepository projectRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IEstimatedCostsRepository estimatedCostsRepository,
            IMarginSettingsRepository marginSettingsRepository,
            IMarginResultsRepository marginResultsRepository,
            IEnumerable<IGenerateProjectSummaryAnalysisValue> generationStrategies

            )
        {

            _projectRepository = projectRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _marginSettingsRepository = marginSettingsRepository;
            _marginResultsRepository = marginResultsRepository;
            _generationStrategies = generationStrategies;
        }

        /// <summary>
        /// Percentages are computed only after both strategy passes, because they read the
        /// rolled-up totals and would be wrong if read earlier.
        /// </summary>
        public ProjectSummaryAnalysisResponse GetProjectSummaryResult(RequestBase<GetProjectSummaryAnalysisRequest> request)
        {
            var projectId = request.Request.ProjectId;
            var analysisOptions = request.Request.ProjectAnalysisOptionsDto;
            var context = CreateContext(projectId, analysisOptions);

            //Process in ascending order to temporarily create the items and set any calculated values
            _generationStrategies.OrderBy(i => i.Order).ForEach(i => i.GenerateItem(context));
            //Process in descending order to roll-up child values
            _generationStrategies.OrderByDescending(i => i.Order).ForEach(i => i.RollUpChildValues(context));
            // This call must stay after the roll-up pass; moving it earlier would compute shares
            // from totals that do not yet include child values.
            GetParentPercentages(context);

            ProjectSummaryAnalysisResponse projectSummaryAnalysisResponse = new ProjectSummaryAnalysisResponse();
            projectSummaryAnalysisResponse.ProjectSummaryAnalysisResult = new ProjectSummaryAnalysisDto
            {
                Results = GeneratePublishedItems(context)
            };

            return projectSummaryAnalysisResponse;
        }

        /// <summary>
        /// The root (Id 0) is skipped because it has no parent. A top-level item whose ParentId is
        /// 0 gets its share of the root's total. An item whose ParentId matches no item keeps its
        /// existing PercentageOfParentValue.
        /// </summary>
        private void GetParentPercentages(AnalysisContext context)
        {
            context.Items.Where(item => item.Value.Id != 0).ForEach(item =>
            {
                var parent = context.Items.FirstOrDefault(par => par.Value.Id == item.Value.ParentId);
                // On a dictionary, FirstOrDefault returns a default pair when nothing matches, so
                // Value is null and the item is left unchanged.
                if (parent.Value.IsNotNull())
                {
                    item.Value.PercentageOfParentValue = item.Value.Total.AsPercentageOf(parent.Value.Total);
                }
            });

        }

        /// <summary>
        /// When zero-value items are shown, every item is returned as is. Otherwise the pruned tree
        /// is walked from the root's children and the root is appended afterwards.
        /// </summary>
        private List<SummaryItemDto> GeneratePublishedItems(AnalysisContext context)
        {
            if (!context.HideZeroValueSummaryItems)
                return context.Items.Values.OrderBy(i => i.Id).ToList();

            // The root is excluded inside RemoveZeroValueChildren and added here, so it is
            // published even when its own value is zero.
            return RemoveZeroValueChildren(context.Items.Values, 0).Concat(new[] { context.Items.Values.SingleOrDefault(i => i.Id == 0) }).OrderBy(i => i.Id).ToList();
        }

        /// <summary>
        /// The method works depth-first and returns each kept child followed by its kept
        /// descendants. A child is kept if it has a value itself or if any of its descendants is
        /// kept. For example, suppose item 1 has zero value and two children: item 2 with zero
        /// value and item 3 with value 5. Then items 1 and 3 are kept and item 2 is dropped.
        /// </summary>
        private IEnumerable<SummaryItemDto> RemoveZeroValueChildren(IEnumerable<SummaryItemDto> contextItems, int parentId)
        {
            List<SummaryItemDto> newNodes = new List<SummaryItemDto>();
            var children = contextItems.Where(i => i.ParentId == parentId && i.Id != 0).ToArray();
            if (children.None())
                return newNodes.ToArray();

            // A zero-value parent survives whenever a descendant with a value survives, so the
            // tree stays connected up to the root.
            foreach (var child in children)
            {
                var grandChildren = RemoveZeroValueChildren(contextItems, child.Id);
                if (grandChildren.Any())
                {
                    newNodes.Add(child);
                    newNodes.AddRange(grandChildren);
                }
                else if (!child.SummaryItemDoesNotHaveValue())
                {
                    newNodes.Add(child);
                }
            }

            return newNodes.ToArray();
        }

        /// <summary>
        /// Validation runs before any repository read. Options without ScheduleGroupingOptions, or
        /// with a direct or overhead grouping customisation of None, are rejected with an
        /// ExpertEstimationException.
        /// </summary>
        private AnalysisContext CreateContext(Guid projectId, ProjectAnalysisOptionsDto analysisOptions)
        {
            if (analysisOptions is null || analysisOptions.ScheduleGroupingOptions is null)
            {
                throw new ExpertEstimationException("Some or part of the Project Analysis options have been not been received.");
            }
            else if(analysisOptions.ScheduleGroupingOptions.Direct.Values.Any(i => i.Customisation == Calretec.ExpertEstimation.Enums.CustomisedGroupingEnum.None))
            {
                throw new ExpertEstimationException("Cannot set direct cost customisation of NONE.");
            }
            else if(analysisOptions.ScheduleGroupingOptions.Overhead.Values.Any(i => i.Customisation == Calretec.ExpertEstimation.Enums.CustomisedGroupingEnum.None))
            {
                throw new ExpertEstimationException("Cannot set overhead cost customisation of NONE.");
            }

            // All five aggregates are read with the same projectId and the same false flag, and
            // then passed together with the options into a single context.
            var context = new AnalysisContext(
                project: _projectRepository.GetForRead(projectId, false),
                estimatedCosts: _estimatedCostsRepository.GetForRead(projectId, false),
                marginResults: _marginResultsRepository.GetForRead(projectId, false),
                marginSettings: _marginSettingsRepository.GetForRead(projectId, false),
                directCostScheduleCalculationResults: _directCostScheduleCalculationResultsRepository.GetForRead(projectId, false), analysisOptions);

            return context;
        }


    }
}
