/*
 * Holds the margin figures for one resource type in two halves, overhead and direct, that mirror
 * each other member for member. Each half has per-folder margin and escalation margin totals
 * without sell rates keyed by Guid, and a nullable total with sell rates. It also has get-only
 * totals without sell rates, and override and extra specific margins keyed by Guid with their
 * get-only totals.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;

    public interface ICodeSetResourceTypeMarginCalculationResultContext
    {
        ResourceType Type { get; }
        decimal TotalMargin { get; }        
        /// <summary>
        /// The collections and the with-sell totals are settable, while the plain decimal totals
        /// are get-only, so code cannot assign those totals here.
        /// </summary>
        ICollection<IProjectMarginCalculationResult> ProjectMarginResults { get; set; }
        /// <summary>
        /// Folder maps hold decimal? values, so an entry may exist with a null amount.
        /// </summary>
        IDictionary<Guid, decimal?> ResourceFolderOverheadMarginTotalsWithoutSellRates { get; set; }
        IDictionary<Guid, decimal?> ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates { get; set; }
        /// <summary>
        /// With-sell totals are nullable while without-sell totals are plain decimals, so only the
        /// with-sell side can report having no value.
        /// </summary>
        decimal? OverheadMarginTotalWithSellRates { get; set; }
        decimal OverheadMarginTotalWithoutSellRates { get; }
        decimal OverheadMarginEscalationTotalWithoutSellRates { get; }
        IDictionary<Guid, ISpecificMarginCalculationResult> OverheadItemsOverrideMargin { get; set; }
        IDictionary<Guid, ISpecificMarginCalculationResult> OverheadItemsExtraMargin { get; set; }
        decimal OverheadItemsOverrideMarginTotal { get; }
        decimal OverheadItemsExtraMarginTotal { get; }
        decimal OverheadSpecificMarginTotal { get; }
        IDictionary<Guid, decimal?> ResourceFolderDirectMarginTotalsWithoutSellRates { get; set; }
        IDictionary<Guid, decimal?> ResourceFolderDirectEscalationMarginTotalsWithoutSellRates { get; set; }
        decimal? DirectMarginTotalWithSellRates { get; set; }
        decimal DirectMarginTotalWithoutSellRates { get; }
        decimal DirectMarginEscalationTotalWithoutSellRates { get; }
        /// <summary>
        /// Override and extra specific margins are kept in separate Guid-keyed maps, each paired
        /// with its own total below.
        /// </summary>
        IDictionary<Guid, ISpecificMarginCalculationResult> DirectItemsOverrideMargin { get; set; }
        IDictionary<Guid, ISpecificMarginCalculationResult> DirectItemsExtraMargin { get; set; }
        decimal DirectItemsOverrideMarginTotal { get; }
        decimal DirectItemsExtraMarginTotal { get; }
        decimal DirectSpecificMarginTotal { get; }

    }
}
