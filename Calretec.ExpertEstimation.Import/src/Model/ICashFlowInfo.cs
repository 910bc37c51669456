/*
 * Programme start and finish dates, plus period and type text, used for cash flow mapping.
 */
using System;

namespace Calretec.ExpertEstimation.Import.Model
{
    public interface ICashFlowInfo
    {
        DateTime PrgStart { get; }

        DateTime PrgFin { get; }

        string PrgPeriod { get; }

        string PrgType { get; }
    }
}
