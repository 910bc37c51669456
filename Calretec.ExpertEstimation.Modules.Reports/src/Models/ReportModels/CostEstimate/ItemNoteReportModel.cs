/*
 * Describes one item note, with its title, content, author and creation time.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate
{
    using System;

    public class ItemNoteReportModel
    {
        public string Title { get; set; }

        public string Content { get; set; }

        public DateTimeOffset Created { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// Appends the creation time in the current culture's short date pattern.
        /// </summary>
        public string FormattedTitle => $"{this.Title} (Created: {this.Created:d})";
    }
}
