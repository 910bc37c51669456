/*
 * Scoped client message delivering a loaded spread group: whether a spread calculation has run,
 * when it last ran, named summary totals and the direct cost schedule items. The constructor takes
 * only the lock scope, so each payload property must be assigned afterwards and otherwise stays at
 * its default, which is false or null.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.SpreadGroups.Nominations
{
    public class SpreadGroupLoadedClientMessage : ScopedClientMessageBase
    {
        public SpreadGroupLoadedClientMessage(Guid lockScope) : base(lockScope)
        {
        }

        public bool HasSpreadCalculationBeenPerformed { get; set; }

        public DateTimeOffset? DateLastCalculated { get; set; }

        /// <summary>
        /// Keys are total names, and any value may be null.
        /// </summary>
        public Dictionary<string, decimal?> SummaryTotals { get; set; }

        public SpreadGroupNominationItemDto[] DirectCostScheduleItems { get; set; }
    }

    /// <summary>
    /// Flat, fully settable row for one direct cost schedule item; its nullable amounts can be
    /// absent rather than zero, and SpreadGroupId may be null.
    /// </summary>
    public class SpreadGroupNominationItemDto
    {
        public Guid Id { get; set; }
        public int LineNumber { get; set; }
        public string ItemNumber { get; set; }
        public string Description { get; set; }
        public decimal? Quantity { get; set; }
        public string Unit { get; set; }
        public decimal? EstimatedRate { get; set; }
        public decimal? EstimatedTotal { get; set; }
        public decimal? SellRate { get; set; }
        public decimal? SellTotal { get; set; }
        public string ZeroSellText { get; set; }
        public Guid? SpreadGroupId { get; set; }
    }
}
