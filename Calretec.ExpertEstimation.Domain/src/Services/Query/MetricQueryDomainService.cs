/*
 * Serves read-side metric queries for a project: it lists metrics with their calculation results,
 * builds clipboard copies of selected metrics, and finds which metrics about to be pasted share a
 * name with existing ones. Metric definitions and calculation results come from two controller
 * services and are joined on the metric Id. Clipboard models carry the source project Id and each
 * line's referenced defines, taken from the line results. Conflict detection reads the project's
 * metrics from the repository, keys them by name, and passes each pasted item to a new
 * MetricsComparer, which fills a conflict DTO and records differences through its base Parser.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    using Constants;
    using ClipboardModel;
    using Calretec.ExpertEstimation.Dtos.Metrics;
    using Extensions;
    using Interfaces;
    using Repositories;
    using Translation.Metrics;
    using Utils;
    using WebServices.Metrics;
    using Controller.Metrics;
    using Domain.Entities.MetricsAggregate;
    using Domain.Models.Common;
    using Domain.Models.Metrics;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Extensions;

    public class MetricQueryDomainService : DomainService, IMetricQueryDomainService
    {
        /// <summary>
        /// Supplies metric definitions; its output is joined by Id with the calculation results
        /// from the next service.
        /// </summary>
        private readonly IMetricsControllerService _metricsControllerService;
        private readonly IMetricsCalculationResultControllerService _metricsCalculationResultControllerService;
        /// <summary>
        /// Used only by conflict detection, which reads the existing metrics through it rather than
        /// through the controller services.
        /// </summary>
        private readonly IMetricRepository _metricRepository;

        public MetricQueryDomainService(
            IMetricsControllerService metricsControllerService,
            IMetricsCalculationResultControllerService metricsCalculationResultControllerService,
            IMetricRepository metricRepository)
        {
            _metricsControllerService = metricsControllerService;
            _metricsCalculationResultControllerService = metricsCalculationResultControllerService;
            _metricRepository = metricRepository;
        }

        public GetMetricsResponse GetMetrics(Guid projectId)
        {
            // Both sequences are materialised, so each source is enumerated once per call.
            var metrics = _metricsControllerService.GetForRead(projectId).ToArray();
            var results = _metricsCalculationResultControllerService.GetForRead(projectId).ToArray();
            // Results are keyed by Id, and a metric finds its result under its own Id.
            // ToDictionary throws if two results share an Id.
            var resultsById = results.ToDictionary(r => r.Id);

            // Each metric is paired with its result, or with default (null) when no result exists
            // for it, so the translation must handle a missing result.
            var metricDtos = metrics
                .Select<IMetricDomainModel, (IMetricDomainModel metric, IMetricCalculationSheetCalculationResultDomainModel result)>(metric =>
                    new (metric, resultsById.ContainsKey(metric.Id) ? resultsById[metric.Id] : default))
                .Select(r => MetricsDtoTranslation.ToDto(r.metric, r.result));

            return new GetMetricsResponse
            {
                Metrics = metricDtos.ToArray(),
            };
        }

        public GetMetricClipboardResponse GetMetricsForClipboard(GetMetricClipboardModelsRequest request)
        {
            // Only metrics whose Id is in request.Ids are copied. Ids that match no metric are
            // skipped silently.
            var metrics = _metricsControllerService
                .GetForRead(request.ProjectId)
                .Where(metric => request.Ids.Contains(metric.Id))
                .ToArray();

            // Results are filtered by the same Ids because a result shares its metric's Id. A
            // selected metric with no result gets a null result later through GetValueOrDefault.
            var calculationResults = _metricsCalculationResultControllerService.GetForRead(request.ProjectId)
                .Where(calculationResult => request.Ids.Contains(calculationResult.Id))
                .ToDictionary(k => k.Id);

            var clipboardModelsMetricClipboardModels = GetMetricClipboardModels(request.ProjectId, metrics, calculationResults);

            return new GetMetricClipboardResponse
            {
                ClipboardModel = new MetricsClipboardModel
                {
                    Metrics = clipboardModelsMetricClipboardModels,
                    SourceProjectId = request.ProjectId,
                },
            };
        }

        /// <summary>
        /// Builds one clipboard model per metric, in input order, and stamps each with the source
        /// project Id.
        /// </summary>
        private MetricClipboardModel[] GetMetricClipboardModels(
            Guid projectId,
            IMetricDomainModel[] metrics,
            Dictionary<Guid, IMetricCalculationSheetCalculationResultDomainModel> resultsbyId)
        {
            var models = new List<MetricClipboardModel>();
            foreach (var metric in metrics)
            {
                var model = new MetricClipboardModel
                {
                    Name = metric.Name,
                    Description = metric.Description,
                    Minimum = metric.Minimum,
                    Maximum = metric.Maximum,
                    ResultType = metric.ResultType,
                    SourceProjectId = projectId,
                    CalculationSheet = GetCalculationSheetClipboardModel(projectId, metric, resultsbyId.GetValueOrDefault(metric.Id)),
                };

                models.Add(model);
            }

            return models.ToArray();
        }

        /// <summary>
        /// Converts a metric's calculation sheet to clipboard form and attaches to each line the
        /// referenced defines from that line's calculation result, matched by line Id.
        /// </summary>
        private MetricCalculationSheetClipboardModel GetCalculationSheetClipboardModel(Guid projectId, IMetricDomainModel metric, IMetricCalculationSheetCalculationResultDomainModel result)
        {
            var sheet = metric.CalculationSheet;

            // A sheet with null or empty Lines yields a model holding only the project Id, and no
            // line results are looked at.
            if (sheet.Lines.IsNullOrEmpty())
            {
                return new MetricCalculationSheetClipboardModel(projectId);
            }

            // If the result or its LineResults is null, an empty lookup is used, so every line
            // then gets an empty define map.
            var lineResultsById = result?.LineResults?.ToDictionary(k => k.Id) ?? new Dictionary<Guid, IMetricCalculationSheetLineCalculationResultDomainModel>();

            var calculationSheetModel = new MetricCalculationSheetClipboardModel(projectId)
            {
                Lines = sheet.Lines.Select(line =>
                    new MetricCalculationSheetLineClipboardModel
                    {
                        LineNumber = line.LineNumber,
                        Description = line.Description,
                        Formula = line.Formula,
                        ReferencedDefines =
                            GetReferencedDefineClipboardModels(lineResultsById.GetValueOrDefault(line.Id)?.ReferencedDefines),
                    }).ToList(),
            };

            return calculationSheetModel;
        }

        /// <summary>
        /// Copies each referenced define field by field under the same key. A null input gives an
        /// empty dictionary, not null.
        /// </summary>
        private Dictionary<string, ReferencedDefineClipboardModel> GetReferencedDefineClipboardModels(Dictionary<string, IReferencedDefineDomainModel> referencedDefines)
        {
            return referencedDefines?.ToDictionary(k => k.Key,
                v => new ReferencedDefineClipboardModel
                {
                    Name = v.Value.Name,
                    Description = v.Value.Description,
                    Reference = v.Value.Reference,
                    Scope = v.Value.Scope,
                    Value = v.Value.Value,
                }) ?? new Dictionary<string, ReferencedDefineClipboardModel>();
        }

        public GetMetricConflictsResponse GetMetricConflicts(GetMetricConflictsRequest request)
        {
            // A null or empty paste list returns no conflicts without reading the repository.
            if (request.ItemsToPaste is null || request.ItemsToPaste.Length == 0)
            {
                return new GetMetricConflictsResponse
                {
                    Conflicts = Array.Empty<MetricsConflictDto>(),
                };
            }

            // Indexing by name rather than calling Add means duplicate names collapse. The last
            // item with a given name wins, so at most one conflict is reported per name.
            var itemsToPasteByName = new Dictionary<string, MetricClipboardModel>();

            foreach (var item in request.ItemsToPaste)
            {
                itemsToPasteByName[item.Name] = item;
            }

            var existingItems = _metricRepository.GetForRead(request.ProjectId);

            // Existing metrics are keyed by name, because conflicts are defined by name and not by
            // Id.
            var metricsLookUpByName = existingItems.Items.ToDictionaryWithCapacity(i => i.Name);
           
            return new GetMetricConflictsResponse
                       {
                           Conflicts =
                               itemsToPasteByName.Select(
                                    kvp =>
                                        {
                                            var item = kvp.Value;
                                            // Each item gets its own comparer, so differences
                                            // recorded by the Parser are not shared across items.
                                            var comparer = new MetricsComparer(new Logic());
                                            return
                                                comparer.GetConflicts(
                                                    item,
                                                    metricsLookUpByName);
                                        }).Where(i => i.NameIsConflicting).ToArray()
                       };
        }
    }

    /// <summary>
    /// Compares a pasted metric against the existing metrics. Name clashes go into a
    /// MetricsConflictDto, and line-level differences go into the base class's Parser.
    /// </summary>
    internal class MetricsComparer : Comparer
    {
        public MetricsComparer(ILogic logic)
            : base(logic)
        {
            // Sets the Parser's format before any difference is added. Every AddDifference and
            // AreNotEqual call below relies on this format.
            Parser.FormatString = CommonConstants.DifferenceFormatStringUsingNullDeliminator;
        }

        public MetricsConflictDto GetConflicts(MetricClipboardModel item, Dictionary<string, IMetric> metricsByName)
        {
            var existingItem = (IMetric)null;
            // The Existing* fields start with the pasted item's values. One of the two branches
            // below then overwrites them.
            var conflict = new MetricsConflictDto
                               {
                                   MetricName = item.Name,
                                   NameIsConflicting = metricsByName.ContainsKey(item.Name),
                                   ExistingItemName = item.Name,
                                   ExistingDescription = item.Description,
                                   ExistingMaximum = item.Maximum,
                                   ExistingMinimum = item.Minimum,
                                   ExistingResultType = item.ResultType,
                               };

            // If not, create one from the pasting item
            if (!conflict.NameIsConflicting)
            {
                // Each line gets a new Guid. Line number, text, formatting and highlight colour
                // are copied from the clipboard line.
                var lines = item.CalculationSheet.Lines.Select(line => new MetricCalculationSheetLine(Guid.NewGuid(), line.LineNumber, line.Description, line.Formula, line.IsItalics, line.IsBold, line.IsUnderlined, line.Highlight.GetColor())).ToArray();
                existingItem = new Metric(item.Id, item.Name, item.Description, item.Minimum, item.Maximum, item.ResultType, new MetricCalculationSheet(lines));
                conflict.ExistingDescription = existingItem.Description;
                conflict.ExistingMaximum = existingItem.Maximum;
                conflict.ExistingMinimum = existingItem.Minimum;
                conflict.ExistingResultType = existingItem.ResultType;
            }

            // And use this existing one instead of the the one from the system clipboard
            if (conflict.NameIsConflicting)
            {
                // When the name clashes, the Existing* fields show the stored metric's values.
                // existingItem is then cleared, so the line comparison below is skipped for
                // conflicting names.
                existingItem = metricsByName[item.Name];
                conflict.ExistingDescription = existingItem.Description;
                conflict.ExistingMaximum = existingItem.Maximum;
                conflict.ExistingMinimum = existingItem.Minimum;
                conflict.ExistingResultType = existingItem.ResultType;
                existingItem = null;
            }

            // Lines are compared only when the counts match. The line comparison's return value is
            // not used here; its effect is the differences added to the Parser.
            if (existingItem is not null && AreLineCountEquivalent(item, existingItem)) { AreLinesEquivalent(item, existingItem); }

            return conflict;
        }

        private bool AreLinesEquivalent(MetricClipboardModel item, IMetric existingItem)
        {
            var isEquivalent = true;
            // Existing lines are keyed by LineNumber, so lines are matched by number and not by
            // position. Duplicate line numbers make ToDictionary throw.
            var existingLineLookup = existingItem.CalculationSheet.Lines.ToDictionary(i => i.LineNumber);
            // Using &= instead of short-circuiting visits every line, so each line's differences
            // are recorded even after the first mismatch.
            item.CalculationSheet.Lines.ForEach(
                line => { isEquivalent &= IsLineEquivalent(line, existingLineLookup, $"{"Line {0} -".FormatWith(line.LineNumber)}"); });

            return isEquivalent;
        }

        private bool IsLineEquivalent(
            MetricCalculationSheetLineClipboardModel line,
            Dictionary<int, IMetricCalculationSheetLine> existingLineLookup,
            string prefix)
        {
            var isEquivalent = true;

            // A clipboard line whose number has no existing line is recorded as "Doesn't exist"
            // and counts as not equivalent. Its description and formula are not compared.
            if (!existingLineLookup.TryGetValue(line.LineNumber, out var existingLine))
            {
                Parser.AddDifference(
                    "Line number",
                    "Doesn't exist",
                    line.LineNumber.ToString(CultureInfo.InvariantCulture),
                    prefix);
                return false;
            }

            // Description and formula are both compared even if the first differs. Each comparison
            // is negated because AreNotEqual reports a mismatch.
            isEquivalent &= !Parser.AreNotEqual(() => existingLine.Description, () => line.Description, prefix);
            isEquivalent &= !Parser.AreNotEqual(() => existingLine.Formula, () => line.Formula, prefix);

            return isEquivalent;
        }

        private bool AreLineCountEquivalent(MetricClipboardModel clipboardModel, IMetric existingItem)
        {
            // For example, 3 existing lines against 4 clipboard lines adds a "Number of Lines"
            // difference of "3" against "4", under a prefix built from the metric's name.
            var existingLineCount = existingItem.CalculationSheet.Lines.Count();
            var lineCount = clipboardModel.CalculationSheet.Lines.Count();

            var isEquivalent = existingLineCount == lineCount;
            var prefix = $"{"{0} -".FormatWith(clipboardModel.Name)}";
            if (!isEquivalent)
            {
                Parser.AddDifference(
                    "Number of Lines",
                    existingLineCount.ToString(CultureInfo.InvariantCulture),
                    lineCount.ToString(CultureInfo.InvariantCulture),
                    prefix);
            }

            return isEquivalent;
        }
    }
}
