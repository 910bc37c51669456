/*
 * Wraps a resource type margin calculation result in a context object for code allocation. The
 * constructor copies the result's fields once, while every total property is recomputed from the
 * held dictionaries on each read. Overhead and direct margins follow the same pattern: per-folder
 * totals without sell rates, escalation totals, a total with sell rates, and override and extra
 * item margins combined into a specific margin total. Because most members have setters, totals
 * read after a dictionary is replaced reflect the replacement rather than the original result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetResourceTypeMarginCalculationResultContextBuilder
        : ICodeSetResourceTypeMarginCalculationResultContextBuilder
    {
        /// <summary>
        /// Each call creates a new context, so contexts built from the same result are independent
        /// objects that start with the same dictionary references.
        /// </summary>
        public ICodeSetResourceTypeMarginCalculationResultContext Build(
            IResourceTypeMarginCalculationResult marginCalculationResult
        ) => new CodeSetResourceTypeMarginCalculationResultContext(marginCalculationResult);

        /// <summary>
        /// Private, so callers only reach it through the context interface returned by the builder.
        /// </summary>
        private class CodeSetResourceTypeMarginCalculationResultContext : ICodeSetResourceTypeMarginCalculationResultContext
        {
            /// <summary>
            /// The dictionaries are assigned by reference, so changes made to their contents
            /// through the source result are visible here and the reverse.
            /// </summary>
            public CodeSetResourceTypeMarginCalculationResultContext(
                IResourceTypeMarginCalculationResult marginCalculationResult
            )
            {
                Type = marginCalculationResult.Type;
                TotalMargin = marginCalculationResult.TotalMargin;
                // Only the values of the project results dictionary are kept; its keys are
                // dropped.
                ProjectMarginResults = marginCalculationResult.MarginCalculationResults.Values;
                ResourceFolderOverheadMarginTotalsWithoutSellRates =
                    marginCalculationResult.ResourceFolderOverheadMarginTotalsWithoutSellRates;
                ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates =
                    marginCalculationResult
                        .ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates;
                OverheadMarginTotalWithSellRates =
                    marginCalculationResult.OverheadMarginTotalWithSellRates;
                OverheadItemsOverrideMargin =
                    marginCalculationResult.OverheadItemsOverrideMargin;
                OverheadItemsExtraMargin = marginCalculationResult.OverheadItemsExtraMargin;
                ResourceFolderDirectMarginTotalsWithoutSellRates =
                    marginCalculationResult.ResourceFolderDirectMarginTotalsWithoutSellRates;
                ResourceFolderDirectEscalationMarginTotalsWithoutSellRates =
                    marginCalculationResult.ResourceFolderDirectEscalationMarginTotalsWithoutSellRates;
                DirectMarginTotalWithSellRates =
                    marginCalculationResult.DirectMarginTotalWithSellRates;
                DirectItemsOverrideMargin =
                    marginCalculationResult.DirectItemsOverrideMargin;
                DirectItemsExtraMargin = marginCalculationResult.DirectItemsExtraMargin;
            }

            public ResourceType Type { get; }

            public decimal TotalMargin { get; }

            /// <summary>
            /// Type and TotalMargin are fixed at construction, while this and the members below can
            /// be reassigned after the context is built.
            /// </summary>
            public ICollection<IProjectMarginCalculationResult> ProjectMarginResults { get; set; }

            public IDictionary<Guid, decimal?>
                ResourceFolderOverheadMarginTotalsWithoutSellRates { get; set; }

            public IDictionary<Guid, decimal?>
                ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates { get; set; }

            public decimal? OverheadMarginTotalWithSellRates { get; set; }

            /// <summary>
            /// Summed on every access through SumWithNullCheck over the per-folder nullable values.
            /// A null dictionary gives 0 instead of throwing.
            /// </summary>
            public decimal OverheadMarginTotalWithoutSellRates =>
                ResourceFolderOverheadMarginTotalsWithoutSellRates?.Values.SumWithNullCheck() ??
                0;

            public decimal OverheadMarginEscalationTotalWithoutSellRates =>
                ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates?.Values.SumWithNullCheck() ??
                0;

            /// <summary>
            /// Item margins keyed by Guid; the totals below add up each entry's MarginTotal.
            /// </summary>
            public IDictionary<Guid, ISpecificMarginCalculationResult> OverheadItemsOverrideMargin { get; set; }

            public IDictionary<Guid, ISpecificMarginCalculationResult> OverheadItemsExtraMargin { get; set; }

            /// <summary>
            /// A null dictionary yields 0, and an empty one also sums to 0.
            /// </summary>
            public decimal OverheadItemsOverrideMarginTotal =>
                OverheadItemsOverrideMargin?.Values.Sum(v => v.MarginTotal) ?? 0;

            public decimal OverheadItemsExtraMarginTotal =>
                OverheadItemsExtraMargin?.Values.Sum(v => v.MarginTotal) ?? 0;

            /// <summary>
            /// For example, override entries of 10 and 5 with one extra entry of 2 give 15 + 2 =
            /// 17.
            /// </summary>
            public decimal OverheadSpecificMarginTotal =>
                OverheadItemsOverrideMarginTotal + OverheadItemsExtraMarginTotal;

            public IDictionary<Guid, decimal?>
                ResourceFolderDirectMarginTotalsWithoutSellRates { get; set; }

            public IDictionary<Guid, decimal?>
                ResourceFolderDirectEscalationMarginTotalsWithoutSellRates { get; set; }

            public decimal? DirectMarginTotalWithSellRates { get; set; }

            /// <summary>
            /// Mirrors the overhead calculation but reads the direct folder dictionary; a null
            /// dictionary gives 0.
            /// </summary>
            public decimal DirectMarginTotalWithoutSellRates =>
                ResourceFolderDirectMarginTotalsWithoutSellRates?.Values.SumWithNullCheck() ??
                0;

            public decimal DirectMarginEscalationTotalWithoutSellRates =>
                ResourceFolderDirectEscalationMarginTotalsWithoutSellRates?.Values.SumWithNullCheck() ??
                0;

            public IDictionary<Guid, ISpecificMarginCalculationResult> DirectItemsOverrideMargin { get; set; }

            public IDictionary<Guid, ISpecificMarginCalculationResult> DirectItemsExtraMargin { get; set; }

            /// <summary>
            /// Like the overhead item totals, recomputed on each read from whichever dictionary is
            /// currently assigned.
            /// </summary>
            public decimal DirectItemsOverrideMarginTotal =>
                DirectItemsOverrideMargin?.Values.Sum(v => v.MarginTotal) ?? 0;

            public decimal DirectItemsExtraMarginTotal =>
                DirectItemsExtraMargin?.Values.Sum(v => v.MarginTotal) ?? 0;

            /// <summary>
            /// Adds the direct override and extra totals, each already 0 when its dictionary is
            /// null, so this sum never needs its own null handling.
            /// </summary>
            public decimal DirectSpecificMarginTotal =>
                DirectItemsOverrideMarginTotal + DirectItemsExtraMarginTotal;
        }
    }
}
