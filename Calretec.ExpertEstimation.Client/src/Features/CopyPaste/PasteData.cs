using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// One paste into a grid: the clipboard format and text, the target rows and (for a cell
    /// paste) the field of the focused column.
    /// </summary>
    public class PasteData<TItemViewModel>
    {
        public ClipboardDataFormats Format { get; set; }

        public string ClipboardText { get; set; }

        /// <summary>
        /// The column (field name) a cell paste writes to.
        /// </summary>
        public string Field { get; set; }

        public IReadOnlyList<TItemViewModel> Targets { get; set; }

        /// <summary>
        /// Line number new lines are inserted at.
        /// </summary>
        public int InsertAtLineNumber { get; set; }

        public bool IsRecurringPaste { get; set; }

        public CsvParsingResponse ParsedCsv => CsvParsing.ParseCsv(ClipboardText, Format);

        /// <summary>
        /// The project's resources by name, for pastes whose rows name resources; a paste that
        /// creates resources refreshes it.
        /// </summary>
        public IDictionary<string, Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceModel> Resources { get; set; } =
            new Dictionary<string, Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceModel>();
    }
}
