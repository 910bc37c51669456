/*
 * Declares rate source operations: grouping referencable rate source lines by item, calculating
 * combined rate sources and naming a calculated rate source, most of them able to leave one source
 * out by id.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Services.Calculators.RateSource
{
    public interface IRateSourceCalculator
    {
        /// <summary>
        /// Returns a read-only map keyed by Guid, each entry holding a read-only list of lines.
        /// </summary>
        IReadOnlyDictionary<Guid, IReadOnlyList<IHaveRateSourceFields>> GetReferencableRateSourceLinesByItem(IReadOnlyList<IHaveRateSourceLines> rateSources, Guid excludedSourceId = new Guid());

        RateSourceCalculationModel GetCalculatedRateSources(IEnumerable<IHaveRateSourceLines> rateSources, Guid excludedSourceId);

        string GetCalculatedRateSourceName(IHaveRateSourceLines source, CalculatedRateSourceType rateSourceType);
        string GetCalculatedRateSourceName(IEnumerable<IHaveRateSourceLines> rateSources, Guid sourceId, CalculatedRateSourceType rateSourceType);
    }
}
