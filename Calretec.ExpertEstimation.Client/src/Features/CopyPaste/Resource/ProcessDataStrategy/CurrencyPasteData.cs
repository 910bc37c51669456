/*
 * Adds currency rates to the paste results for the currencies that pasted resources need.
 * Non-conflicting currencies are copied as they are, while conflicting ones are added in their
 * resolved form only when the decision, or the default decision when none was made, is to keep the
 * pasted item. Results are appended to the shared ResourceConflictResults that the aggregator
 * passes to each processor in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.PasteDataProcessors;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ProcessDataStrategy
{
  /// <summary>
  ///  Adds the currencies used by the pasted resources.
  /// </summary>
  public class CurrencyPasteData : IProcessResourcePasteData
  {
    /// <summary>
    /// Order in which it is processed
    /// </summary>
    public int ProcessOrder
    {
      // The aggregator runs processors in ascending order, so this one runs before processors with
      // higher values such as the carbon profile step at 50.
      get { return 5; }
    }

    /// <summary>
    /// Creates the object.
    /// </summary>
    /// <param name="results">The request dto to add to.</param>
    /// <param name="model">The model being pasted.</param>
    /// <param name="decisions">The decisions.</param>
    public void Process(ResourceConflictResults results, ResourceScheduleClipboardModel model, ConflictResolutionDecisions decisions)
    {
      if (results == null)
      {
        throw new ArgumentNullException("results");
      }
      if (model == null)
      {
        throw new ArgumentNullException("model");
      }
      if (decisions == null)
      {
        throw new ArgumentNullException("decisions");
      }

      ProcessResourceData(results, decisions);
    }

    /// <summary>
    /// Processes the resource data.
    /// </summary>
    /// <param name="results">The results including successful and conflicted items.</param>
    /// <param name="decisions">The decisions.</param>
    protected void ProcessResourceData(
      ResourceConflictResults results,
      ConflictResolutionDecisions decisions)
    {
      if (results == null)
      {
        throw new ArgumentNullException("results");
      }
      if (decisions == null)
      {
        throw new ArgumentNullException("decisions");
      }

      // Only currency codes that at least one pasted resource uses are added from the
      // non-conflicting set.
      var currencyToUpdate = results.Resources.Select(i => i.Resource.CurrencyCode);

      decisions.NonConflictingCurrencies.ForEach(c =>
      {
        if (!(currencyToUpdate.Contains(c.Value.CurrencyCode)))
          return;
        results.Currencies.Add(new ResourceCurrencyPasteDto()
        {
          PastedCurrencyCode = c.Value.CurrencyCode,
          BaseCurrencyToCurrency = c.Value.BaseCurrencyToCurrency,
          CurrencyToBaseCurrency = c.Value.CurrencyToBaseCurrency
        });
      });
      
      var resourcesPasted = results.Resources.Select(i => i.Resource).ToList();
      // Keyed by the existing currency code, so each code yields one entry even when several
      // resolutions name it.
      var conflictedCurrencies = new Dictionary<string, ProjectCurrencyResolutionDto>();
      // Covers currency conflicts reached through the dependency tree of the pasted resources
      // only.
      decisions.DependencyTree
        .Where(i => resourcesPasted.Contains(i.Key))
        .SelectMany(r => r.Value.Currencies)
        .Where(c => (c.Value ?? decisions.DefaultCurrencyDecision) == CurrencyResolutionDecision.KeepPastedItem)
        .ForEach(c => { conflictedCurrencies[c.Key.ExistingCurrency.CurrencyCode] = c.Key; });

      // Runs after the dependency tree, so for the same existing code, say EUR, this resolution
      // overwrites the earlier one and only one dto is produced.
      decisions.ConflictedCurrencies
        .Where(i => (i.Value ?? decisions.DefaultCurrencyDecision) == CurrencyResolutionDecision.KeepPastedItem)
        .ForEach(c => { conflictedCurrencies[c.Key.ExistingCurrency.CurrencyCode] = c.Key; });

      conflictedCurrencies.ForEach(c =>
      {
        // The resolved currency, not the existing one, supplies the code and both conversion
        // rates.
        var cur = c.Value.ResolvedCurrency;

        results.Currencies.Add(new ResourceCurrencyPasteDto()
        {
          BaseCurrencyToCurrency = cur.BaseCurrencyToCurrency,
          CurrencyToBaseCurrency = cur.CurrencyToBaseCurrency,
          PastedCurrencyCode = cur.CurrencyCode
        });
      });
    }
  }
}
