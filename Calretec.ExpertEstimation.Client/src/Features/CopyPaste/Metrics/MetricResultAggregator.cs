/*
 * Turns the metric paste decisions into paste requests for metrics, global defines and take-off
 * sets. Each pasted item gets a name that clashes neither with the project's items nor with items
 * queued earlier in the same paste. For each kind, the current names are read from a provider, and
 * the non-conflicting items are queued first. Conflicted items are queued next only if their
 * decision, or the default when none was made, is keep both. Clipboard models are renamed in
 * place.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Client.Providers.TakeOff;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Metrics;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics;

public class MetricResultAggregator : IMetricResultAggregator
{
    private readonly IMetricProvider _metricProvider;
    private readonly IGlobalDefinesProvider _globalDefinesProvider;
    private readonly ITakeOffSetProvider _takeOffSetProvider;

    public MetricResultAggregator(IMetricProvider metricProvider,
        IGlobalDefinesProvider globalDefinesProvider,
        ITakeOffSetProvider takeOffSetProvider)
    {
        _metricProvider = metricProvider;
        _globalDefinesProvider = globalDefinesProvider;
        _takeOffSetProvider = takeOffSetProvider;
    }

    public MetricConflictResults Process(MetricsConflictResolutionDecisions decisions)
    {
        var results = new MetricConflictResults();

        ConfigureMetrics(results, decisions);
        ConfigureGlobalDefines(results, decisions);
        ConfigureTakeoffSets(results, decisions);

        return results;
    }

    private void ConfigureMetrics(MetricConflictResults result, MetricsConflictResolutionDecisions decisions)
    {
        var metrics = _metricProvider.GetMetrics();
        // The HashSet uses the default, case-sensitive comparer. ToUniqueString compares against
        // it with CurrentCultureIgnoreCase.
        var allMetricNames = metrics.Select(i => i.Name).ToHashSet();

        result.Metrics.AddRange(decisions.NonConflictingMetrics.Values.Select(i =>
        {
            // AddRange enumerates the lazy Select at once, so these names are in the set before
            // the conflicted metrics below are renamed.
            allMetricNames.Add(i.Name);
            return new MetricPasteRequest
            {
                Metric = i,
                Resolution = Dtos.Metrics.ConflictResolution.KeepBoth,
                PastedName = i.Name
            };
        }));

        result.Metrics.AddRange(decisions.ConflictedMetrics
            .Where(i => i.Value.GetValueOrDefault(decisions.DefaultMetricDecision) == MetricResolutionDecision.KeepBothItems)
            .Select(i =>
            {
                var metric = i.Key.Metric;
                // Adds a suffix built from the ' ({0})' format until the name matches no existing
                // or already queued metric name.
                var uniqueName = metric.Name.ToUniqueString(allMetricNames, StringComparison.CurrentCultureIgnoreCase, " ({0})");
                allMetricNames.Add(uniqueName);
                // Renames the clipboard metric itself, so the request below carries the unique
                // name.
                metric.Name = uniqueName;
                return new MetricPasteRequest
                {
                    Metric = i.Key.Metric,
                    Resolution = Dtos.Metrics.ConflictResolution.KeepBoth
                };
            }));
    }

    private void ConfigureGlobalDefines(MetricConflictResults result, MetricsConflictResolutionDecisions decisions)
    {
        var allConflicted = new Dictionary<string, ReferencedDefineClipboardModel>();
        var allNames = _globalDefinesProvider.Defines.Select(gd => gd.Name).ToList();

        // Non-conflicting defines are processed first, so they keep their names when conflicted
        // defines are later made unique against them.
        decisions.NonConflictingGlobals.ForEach(g => ProcessGlobalDefinesToPaste(g.Value, result.Globals, allNames));

        decisions.ConflictedGlobals
            .Where(i => i.Value.GetValueOrDefault(decisions.DefaultGlobalDecision) == GlobalResolutionDecision.KeepBothItems)
            .Select(i => i.Key.Reference)
            .ForEach(def => allConflicted[def.Name] = def);
        allConflicted.ForEach(def => ProcessGlobalDefinesToPaste(def.Value, result.Globals, allNames));
    }

    private void ConfigureTakeoffSets(MetricConflictResults result, MetricsConflictResolutionDecisions decisions)
    {
        var modelsToPaste = new Dictionary<string, TakeOffSetClipboardModel>();
        var takeOffSets = _takeOffSetProvider.GetTakeOffSets();

        var allNames = takeOffSets.Select(i => i.Name).ToHashSet();
        var allReferenceNames = takeOffSets.Select(i => i.ReferenceName).ToHashSet();

        // Add throws if two non-conflicting sets share a name. Conflicted sets below overwrite
        // through the indexer instead.
        decisions.NonConflictingTakeOffSets.ForEach(t => modelsToPaste.Add(t.Value.Name, t.Value));

        decisions.ConflictedTakeOffSets
            .Where(i => i.Value.GetValueOrDefault(decisions.DefaultTakeOffSetDecision) == TakeOffSetResolutionDecision.KeepBothItems)
            .ForEach(r => modelsToPaste[r.Key.TakeOffSet.Name] = r.Key.TakeOffSet);

        modelsToPaste.ForEach(m => ProcessTakeOffsToPaste(m.Value, result.TakeOffs, allNames, allReferenceNames));
    }

    protected void ProcessTakeOffsToPaste(TakeOffSetClipboardModel model,
        List<Dtos.TakeOffSets.TakeOffSetPasteRequest> takeOffs,
        HashSet<string> allNames,
        HashSet<string> allReferenceNames)
    {
        var pastedName = model.Name;
        var existingReference = model.ReferenceName;

        // The display name and the reference name are made unique separately, each against its own
        // set.
        var uniqueName = pastedName.ToUniqueString(allNames, StringComparison.CurrentCultureIgnoreCase, " ({0})");
        var newReference = existingReference.ToUniqueString(allReferenceNames, StringComparison.CurrentCultureIgnoreCase, " ({0})");

        model.TakeOffDefines.ForEach(define =>
        {
            // Replaces the old reference prefix in each define name. With reference 'WALLS'
            // becoming 'WALLS2', 'WALLS.Area' becomes 'WALLS2.Area'. Substring throws if a define
            // name is shorter than the old reference.
            var defineName = newReference + define.Name.Substring(existingReference.Length);
            define.Name = defineName;
        });

        model.ReferenceName = newReference;
        model.Name = uniqueName;

        // Recording the new names keeps later sets in this paste from taking them.
        allNames.Add(uniqueName);
        allReferenceNames.Add(newReference);

        takeOffs.Add(new Dtos.TakeOffSets.TakeOffSetPasteRequest
        {
            TakeOffSet = model,
            Resolution = Dtos.TakeOffSets.ConflictResolution.KeepBoth,
            PastedName = pastedName,
            PastedReference = existingReference
        });
    }

    private void ProcessGlobalDefinesToPaste(ReferencedDefineClipboardModel dto,
        List<GlobalDefinePasteRequestDto> toPaste,
        List<string> allNames)
    {
        // Skips a define already queued under the same pasted name; this check is calvetro and
        // case-sensitive.
        if (toPaste.Any(r => r.PastedName == dto.Name)) return;

        // Global define clashes get a suffix from the '_{0}' format, unlike the ' ({0})' used for
        // metrics and take-off sets.
        var resolvedName = dto.Name.ToUniqueString(allNames, StringComparison.CurrentCultureIgnoreCase, "_{0}");

        toPaste.Add(new GlobalDefinePasteRequestDto
        {
            PastedName = dto.Name,
            ResolvedName = resolvedName,
            Description = dto.Description,
            Reference = dto.Reference,
            Value = dto.Value
        });

        // Adding the resolved name makes later defines in this paste avoid it as well.
        allNames.Add(resolvedName);
    }
}
