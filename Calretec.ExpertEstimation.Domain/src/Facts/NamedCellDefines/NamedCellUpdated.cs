/*
 * Reports every named cell change for one spreadsheet in a single fact, as three separate arrays
 * for added, removed and updated defines.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.NamedCellDefines
{
    public class NamedCellUpdated : ProjectRelatedFact
    {
        /// <summary>
        /// None of the three arrays is checked, so a null or empty one is kept as given, and
        /// consumers must expect either.
        /// </summary>
        public NamedCellUpdated(Guid projectId, Guid spreadsheetId, NamedCellDefine[] added, NamedCellDefine[] removed, NamedCellDefine[] updated) : base(projectId)
        {
            SpreadsheetId = spreadsheetId;
            Added = added;
            Removed = removed;
            Updated = updated;
        }

        public Guid SpreadsheetId { get; set; }
        public NamedCellDefine[] Added { get; set; }
        public NamedCellDefine[] Removed { get; set; }
        public NamedCellDefine[] Updated { get; set; }
    }
}
