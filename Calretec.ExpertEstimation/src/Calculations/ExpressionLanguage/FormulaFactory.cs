/*
 * Turns formula text into a Formula<T> and keeps built formulas in a concurrent dictionary keyed
 * by that exact text. Create returns null for blank text, builds fresh without storing when either
 * skip flag is set, and otherwise builds on a miss or refreshes expiry on a hit. Build runs the
 * injected parser, asks the parsed tree for an expression and compiles it, storing any exception
 * in the formula instead of throwing. PurgeExpiredCacheItems drops entries whose expiry ticks have
 * passed; the expiry length and the global skip flag are read from configuration once, in the
 * constructor.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;

using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
    /// <summary>
    /// Caches compiled formulas by their calvetro text, so texts differing only in whitespace or case
    /// get separate entries.
    /// </summary>
    public class FormulaFactory<T> : IFormulaFactory<T>, IPurgeCacheItems where T : ICalculationContext
    {
        private readonly ConcurrentDictionary<string, CachedItem<Formula<T>>> _cache =
            new ConcurrentDictionary<string, CachedItem<Formula<T>>>();

        private readonly IExpressionParser<T> _parser;
        private readonly int _expiryTimeInMinutes;
        private readonly bool _skipCache;
        private const int DefaultExpiryTimeInMinutes = 15;

        public FormulaFactory(IExpressionParser<T> parser)
        {
            _parser = parser;
            // Minutes handed to UpdateExpiry on each cache hit; 15 when the
            // "FormulaFactoryExpiryTime" setting is absent.
            _expiryTimeInMinutes =
                ApplicationConfigurationHelper.GetValueOrDefault("FormulaFactoryExpiryTime",
                                                                 DefaultExpiryTimeInMinutes);
            _skipCache = ApplicationConfigurationHelper.GetValueOrDefault("FormulaFactorySkipCache",
                                                                          false);
        }

        public IFormula<T> Create(string text, bool skipCache = false)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            // The per-call flag and the configured flag each bypass the dictionary; the built
            // formula is not stored, and true is forwarded to the parser.
            if (skipCache || _skipCache)
            {
                return Build(text, true);
            }

            Formula<T> clonedFormula;

            CachedItem<Formula<T>> cachedItem;
            // TryGetValue followed by an indexer write is two separate steps, so two callers
            // missing on the same text at once each build, and the later write replaces the
            // earlier entry.
            if (!_cache.TryGetValue(text, out cachedItem))
            {
                // Build never throws, so a formula whose parse or compile failed is cached like
                // any other and returned again on later calls until it is purged.
                cachedItem = new CachedItem<Formula<T>>(Build(text));
                _cache[text] = cachedItem;
            }
            else
            {
                cachedItem.UpdateExpiry(_expiryTimeInMinutes);
            }

            // A freshly built formula is the cached instance too, so it is cloned the same way.
            if (cachedItem.ParsedItem.IsRelativeSummationFormula ||
                cachedItem.ParsedItem.IsVariableFormula ||
                cachedItem.ParsedItem.IsLineReferencingVariableFormula)
            {
                //Note that _value is different for these types of formulas, so cloning here is important to avoid
                //side effects from the cache.
                clonedFormula = cachedItem.ParsedItem.Clone();
            }
            else
            {
                // Other formulas are returned as the shared cached instance, so every caller with
                // the same text gets the same object.
                clonedFormula = cachedItem.ParsedItem;
            }

            return clonedFormula;
        }

        public int PurgeExpiredCacheItems()
        {
            // ExpiryTicks is compared against local-time ticks from DateTime.Now.
            var currentDateTimeTicks = DateTime.Now.Ticks;

            // ToArray takes a fixed snapshot of expired entries before any removal starts.
            var expiredItems =
                _cache.Where(c => c.Value.ExpiryTicks <= currentDateTimeTicks)
                      .ToArray();
            var removedCount = 0;
            expiredItems.ForEach(ei =>
                                 {
                                     CachedItem<Formula<T>> formula;
                                     // TryRemove fails when another caller has already removed the
                                     // key, so only removals done here are counted.
                                     if (_cache.TryRemove(ei.Key, out formula))
                                     {
                                         removedCount++;
                                     }
                                 });

            return removedCount;
        }

        public int GetCurrentCacheCount()
        {
            return _cache.Count;
        }

        /// <summary>
        /// Each step depends on the previous one; if Compile throws, parsedFormula and
        /// buildExpression stay set, calculateValue stays null, and the exception goes into the
        /// formula.
        /// </summary>
        private Formula<T> Build(string text, bool skipCache = false)
        {
            Exception exceptionThatOccurred = null;
            Ast.AstRoot<T> parsedFormula = null;
            Expression<Action<T>> buildExpression = null;
            Action<T> calculateValue = null;

            try
            {
                parsedFormula = _parser.ParseExpression(text, skipCache);
                buildExpression = parsedFormula.GetExpression();
                calculateValue = buildExpression.Compile();
            }
            catch (Exception ex)
            {
                exceptionThatOccurred = ex;
            }

            return new Formula<T>(text, parsedFormula, buildExpression, calculateValue, exceptionThatOccurred);
        }
    }
}
