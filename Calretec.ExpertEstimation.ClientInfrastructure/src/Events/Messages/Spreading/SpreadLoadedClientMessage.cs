/*
 * Scoped client message delivering spread results: the calculation flag, date, summary totals and
 * SpreadCalculationItemResultDto rows, plus an array of StaticClientMessage. Only the scope comes
 * through the constructor; the rest is set afterwards and stays null or false until then.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading
{
    public class SpreadLoadedClientMessage : ScopedClientMessageBase
    {
        public SpreadLoadedClientMessage(Guid scopeId) : base(scopeId)
        {
        }

        public bool HasSpreadCalculationBeenPerformed { get; set; }

        public StaticClientMessage[] ClientMessages { get; set; }

        public DateTimeOffset? DateLastCalculated { get; set; }

        public Dictionary<string, decimal?> SummaryTotals { get; set; }

        public SpreadCalculationItemResultDto[] DirectCostScheduleItems { get; set; }
    }
}
