/*
 * Holds the quotes of a quotation comparison and exposes them read-only through Quotes. AddQuote
 * appends a quote without checking whether that quoter already has one. RemoveQuote looks a quote
 * up by quoter id and raises a domain fact only when it removes something.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate.QuoteDetails
{
  public class QuotationComparisonDetails : Entity, IQuotationComparisonDetails
  {
    private readonly List<QuotationComparisonQuote> _quotes;

    public QuotationComparisonDetails()
    {
      _quotes = new List<QuotationComparisonQuote>();
    }

    [JsonConstructor]
    public QuotationComparisonDetails(Guid id, IEnumerable<QuotationComparisonQuote> quotes)
    {
      Id = id;
      _quotes = new List<QuotationComparisonQuote>(quotes);
    }

    public IEnumerable<IQuotationComparisonQuote> Quotes { get { return _quotes; } }

    /// <summary>
    /// Adds a quote for the given quoter and marks it selected and confirmed. Other quotes keep
    /// their selection flags.
    /// </summary>
    public IQuotationComparisonQuote CreateDefaultQuote(Guid defaultQuoterId)
    {
      var newQuote = AddQuote(defaultQuoterId);
      newQuote.SetAsSelectedQuote();
      return newQuote;
    }

    public QuotationComparisonQuote AddQuote(Guid quoterId)
    {
      var quote = new QuotationComparisonQuote(quoterId);

      _quotes.Add(quote);
      return quote;
    }


    /// <summary>
    /// SingleOrDefault throws if two quotes share the quoter id. A return of false means no quote
    /// matched and no fact was raised.
    /// </summary>
    public bool RemoveQuote(Guid projectId, Guid quoterId)
    {
      var quote = _quotes.SingleOrDefault(q => q.QuoterId == quoterId);
      if (quote == null) return false;

      _quotes.Remove(quote);

      DomainFacts.Raise(new QuotationComparisonQuoteDetailsRemoved(projectId, quote));
      return true;


    }
  }
}
