/*
 * Finds the global-scope defines that pasted resources reference and sorts them into conflicts
 * awaiting a decision and new globals to create in the target. A resource can reference them
 * through its template's calculation sheet or through its own cost-estimate lines.
 * ProcessConflicts checks its arguments and passes the schedule details to ProcessResource. That
 * method builds two lookups with GetGlobalDefines, takes a snapshot of the target's define names
 * and then walks each resource. Resources already in DependencyTree get their results stored on
 * their own decision entry, and the rest write to the result's top-level collections; the base
 * class's DefineConflicts does the split into clashing and non-clashing defines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ConflictExtractionStrategy;

public class GlobalDefines : GlobalDefinesExtractorBase, IResourceConflictExtractor, IHaveAProcessOrder, IAmApplicableToSameProjectPastes
{
    protected readonly IGlobalDefinesProvider GlobalDefinesProvider;

    /// <summary>
    /// Holds the name of every define the provider currently has. It is rebuilt at the start of
    /// each ProcessResource call and read by the lambdas there, so that globals already in the
    /// target stay out of the non-conflicting lists.
    /// </summary>
    protected HashSet<string> ExistingGlobalNames;

    public GlobalDefines(IGlobalDefinesProvider globalDefinesProvider)
    {
        GlobalDefinesProvider = globalDefinesProvider;
    }

    /// <summary>
    /// Order 2 sits between ResourceData (0) and QuestionDefines (5). The DependencyTree lookups in
    /// ProcessResource only find entries once ResourceData has filled that tree in.
    /// </summary>
    public int ProcessOrder
    {
        get { return 2; }
    }

    /// <summary>
    /// Returns false, where ResourceData and QuestionDefines return true.
    /// </summary>
    public bool ApplicableToSameProjectPastes
    {
        get { return false; }
    }

    public void ProcessConflicts(ResourceScheduleClipboardModel models, ResourceConflictResolutionDecisions result)
    {
        // Both arguments are required, but only the ResourceScheduleDetails part of the clipboard
        // model is used.
        if (models is null) throw new ArgumentNullException(nameof(models));
        if (result is null) throw new ArgumentNullException(nameof(result));
        ProcessResource(models.ResourceScheduleDetails, result);
    }

    protected void ProcessResource(ResourceScheduleDetailsClipboardModel clipboardModel,
                                   ConflictResolutionDecisions result)
    {
        // Maps each template name to the distinct global defines that its calculation sheet lines
        // reference. A template with no globals still gets an empty entry, and ToDictionary throws
        // if two templates share a name.
        var globalsByTemplates = clipboardModel.Templates
                                              .Select(i => new
                                                   {TemplateName = i.Name,
                                                    Globals = GetGlobalDefines(i.CalculationSheet.Lines.SelectMany(l => l.ReferencedDefines))})
                                              .ToDictionary(i => i.TemplateName,
                                                            i => i.Globals);

        // This lookup is keyed by the resource object itself. Resources are filtered with
        // WithoutNullElements on CostEstimate before r.CostEstimate.Lines is read, and only those
        // referencing at least one global are kept, so a TryGetValue miss below means the resource
        // has no resource-level globals.
        var globalsByResourceCE = clipboardModel.Resources.WithoutNullElements(l => l.CostEstimate)
                                                .Select(r => new {Resource = r,
                                                                  Globals = GetGlobalDefines(r.CostEstimate.Lines.SelectMany(l => l.ReferencedDefines))})
                                                .Where(r => r.Globals.Any())
                                                .ToDictionary(i => i.Resource,
                                                              i => i.Globals);

        // Taken once, before the loop, so every resource is checked against the same set of target
        // define names.
        ExistingGlobalNames = GlobalDefinesProvider.Defines.Select(i => i.Name).ToHashSet();

        clipboardModel.Resources
                     .ForEach(resource =>
                              {
                                  var templateName = resource.TemplateName;

                                  // A hit means ResourceData found a conflict for this resource,
                                  // so everything found below is stored on that resource's own
                                  // decision entry rather than on result.
                                  if (result.DependencyTree.TryGetValue(resource, out var resourceDecision))
                                  {
                                      // This means we already compared this resource and
                                      // some of their templates already had conflicts.
                                      var containsTemplate = resourceDecision.Templates.Keys.Any(i => i.ResourceTemplateName == templateName);

                                      if (globalsByTemplates.TryGetValue(templateName, out var rTemplateValue))
                                      {
                                          var resultsDictionary = new Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>();

                                          var tGlobalConflicts = DefineConflicts(rTemplateValue,
                                                                                 GlobalDefinesProvider.Defines,
                                                                                 out var tNonConflictingGlobals);

                                          // Each clashing define starts with a null decision,
                                          // meaning still unresolved. For example, template T1
                                          // referencing globals A and B, where only A clashes,
                                          // gives {A: null} here and puts B in the non-conflicting
                                          // list.
                                          tGlobalConflicts.ForEach(r => resultsDictionary[r] = null);

                                          // The template's conflicts go to TemplateGlobals when
                                          // the resource's decision already lists this template
                                          // among its Templates, and to
                                          // NonConflictingTemplateGlobals otherwise. Either way
                                          // the entry replaces any earlier one for the same
                                          // template name, and an empty dictionary is still stored
                                          // when nothing clashes.
                                          if (containsTemplate)
                                          {
                                              resourceDecision.TemplateGlobals[templateName] = resultsDictionary;
                                          }
                                          else
                                          {
                                              resourceDecision.NonConflictingTemplateGlobals[templateName] = resultsDictionary;
                                          }

                                          // Only globals whose names are not yet defined in the
                                          // target are recorded, keyed by name. The same global
                                          // reached through several templates or resources
                                          // therefore ends up as a single entry, with the last one
                                          // written winning.
                                          tNonConflictingGlobals.ForEach(g =>
                                                                         {
                                                                             if (!ExistingGlobalNames.Contains(g.Name))
                                                                             {
                                                                                 resourceDecision.NonConflictingGlobals[g.Name] = g;
                                                                             }
                                                                         });
                                      }

                                      // Process Resource level global defines
                                      if (globalsByResourceCE.TryGetValue(resource, out var resourceCeGlobalDefines))
                                      {
                                          // Resource-level conflicts are added in place to the
                                          // decision's existing Globals dictionary, so whatever it
                                          // already holds is kept.
                                          var resultsDictionary = resourceDecision.Globals;

                                          var rGlobalConflicts = DefineConflicts(resourceCeGlobalDefines,
                                                                                 GlobalDefinesProvider.Defines,
                                                                                 out var rNonConflictingGlobals);

                                          rGlobalConflicts.ForEach(r => resultsDictionary[r] = null);

                                          rNonConflictingGlobals.ForEach(g =>
                                                                         {
                                                                             if (!ExistingGlobalNames.Contains(g.Name))
                                                                             {
                                                                                 resourceDecision.NonConflictingGlobals[g.Name] = g;
                                                                             }
                                                                         });
                                      }
                                  }
                                  else
                                  {
                                      // There is no conflict with resource
                                      // check the template level Global Defames
                                      if (globalsByTemplates.TryGetValue(templateName, out var sTemplateDefines))
                                      {
                                          // With no resource-level conflict, template conflicts
                                          // are collected per template name in
                                          // result.ConflictedTemplateGlobals. The inner dictionary
                                          // is created only when the first conflict for that
                                          // template appears, so unlike the branch above, a
                                          // template without clashes gets no entry here.
                                          var tGlobalConflicts = DefineConflicts(sTemplateDefines,
                                                                                 GlobalDefinesProvider.Defines,
                                                                                 out var tNonConflictingGlobals);

                                          tGlobalConflicts.ForEach(g =>
                                                                   {
                                                                       if (!result.ConflictedTemplateGlobals
                                                                                 .TryGetValue(templateName,
                                                                                              out var dict))
                                                                       {
                                                                           dict =
                                                                               new Dictionary<GlobalDefineResolutionDto,
                                                                                   GlobalResolutionDecision?>();

                                                                           result.ConflictedTemplateGlobals[templateName] =
                                                                               dict;
                                                                       }

                                                                       dict[g] = null;
                                                                   });

                                          tNonConflictingGlobals.ForEach(g =>
                                                                         {
                                                                             if (!ExistingGlobalNames.Contains(g.Name))
                                                                             {
                                                                                 // These go into the result-wide
                                                                                 // NonConflictingGlobals map, which is shared with
                                                                                 // the resource-level globals handled below.
                                                                                 result.NonConflictingGlobals[g.Name] = g;
                                                                             }
                                                                         });
                                      }

                                      // Process Resource level global defines
                                      if (globalsByResourceCE.TryGetValue(resource, out var rCeDefines))
                                      {
                                          // Global defames with conflict

                                          var rGlobalConflicts = DefineConflicts(rCeDefines,
                                                                                 GlobalDefinesProvider.Defines,
                                                                                 out var rNonConflictingGlobals);

                                          // Resource-level conflicts from every resource not in
                                          // DependencyTree share the single
                                          // result.ConflictedGlobals dictionary, each starting
                                          // with a null decision.
                                          rGlobalConflicts.ForEach(g => result.ConflictedGlobals[g] = null);

                                          rNonConflictingGlobals.ForEach(g =>
                                                                         {
                                                                             if (!ExistingGlobalNames.Contains(g.Name))
                                                                             {
                                                                                 result.NonConflictingGlobals[g.Name] = g;
                                                                             }
                                                                         });
                                      }
                                  }
                              });
    }

    /// <summary>
    /// Takes the values of the referenced-defines pairs and keeps those whose Scope is
    /// GlobalDefine. It removes duplicates with Distinct, using the model's own equality, and
    /// returns an array that may be empty but is never null.
    /// </summary>
    protected static ReferencedDefineClipboardModel[] GetGlobalDefines(IEnumerable<KeyValuePair<string, ReferencedDefineClipboardModel>> values)
    {
        return values.Select(rd => rd.Value)
                     .Where(rd => rd.Scope == Enums.DefinedValueType.GlobalDefine)
                     .Distinct()
                     .ToArray();
    }
}
