/*
 * Project fact for a newly added spreadsheet. It carries the spreadsheet's id, its name and the
 * named cells defined in it. The constructor copies the four arguments into public settable
 * properties in that order, without validation.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Spreadsheets
{
    /// <summary>
    /// New spreadsheet has been added.
    /// </summary>
    public class SpreadsheetAdded : ProjectRelatedFact
    {
        public Guid SpreadsheetId { get; set; }
        public string SpreadsheetName { get; set; }
        /// <summary>
        /// This is the caller's array reference. It may be null or empty, and it is not copied.
        /// </summary>
        public NamedCellDefine[] NamedCells { get; set; }

        public SpreadsheetAdded(Guid projectId,
                                Guid spreadsheetId,
                                string spreadsheetName,
                                NamedCellDefine[] namedCells) : base(projectId)
        {
            SpreadsheetId = spreadsheetId;
            SpreadsheetName = spreadsheetName;
            NamedCells = namedCells;
        }
    }
}
