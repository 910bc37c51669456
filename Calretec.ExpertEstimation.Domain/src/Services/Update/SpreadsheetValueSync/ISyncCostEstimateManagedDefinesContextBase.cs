/*
 * Holds the values shared by both cost estimate managed defines sync contexts: the project, the
 * define names to sync, an area string, the scheduled calculation type and a warnings collection.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncCostEstimateManagedDefinesContextBase
    {
        Guid ProjectId { get; }
        IEnumerable<string> ManagedDefinesToSync { get; }
        string Area { get; }
        ScheduledCalculationType ScheduledCalculationType { get; }
        /// <summary>
        /// Warnings is a mutable collection, so a sync can add messages to it and leave them for
        /// the caller to read.
        /// </summary>
        ICollection<string> Warnings { get; }
    }
}
