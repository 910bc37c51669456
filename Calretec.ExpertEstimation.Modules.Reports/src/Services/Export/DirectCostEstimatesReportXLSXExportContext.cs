/*
 * Holds what one export of the direct cost estimates report shares: the built report model, the
 * options view model, a cell format for each kind of row, and a summary of the calculation mode.
 * The export service creates one instance per export, sets SpecificCalculationModel on it, and
 * passes it to every column data manager call, so all managers read the same options and formats.
 * The constructor gives every format an 8-point font with scheme style none. Headings, schedule
 * items and the open/close rows also get a solid fill.
 */
using System.Drawing;
using DevExpress.Export.Xl;
using DevExpress.Utils;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export
{
    public class DirectCostEstimatesReportXLSXExportContext
    {
        /// <summary>
        /// Read-only after construction. The model has already been built by the time the context
        /// is created.
        /// </summary>
        public CostEstimatesReportModel ReportModel { get; }
        public IDirectCostEstimatesReportOptionsViewModel OptionsViewModel { get; }

        /// <summary>
        /// The format properties have public setters, so the constructor's defaults can be replaced
        /// after construction. Any manager that reads a property gets whichever object is current
        /// at that moment.
        /// </summary>
        public XlCellFormatting HeadingCellFormatting { get; set; }
        public XlCellFormatting ScheduleItemFormatting { get; set; }
        public XlCellFormatting CostEstimateLineFormatting { get; set; }
        public XlCellFormatting GroupResourceOpenCloseArrowFormatting { get; set; }
        public XlCellFormatting GroupResourceOpenCloseFormatting { get; set; }
        public XlCellFormatting MatrixItemOpenCloseArrowFormatting { get; set; }
        public XlCellFormatting MatrixItemOpenCloseFormatting { get; set; }

        /// <summary>
        /// Set once per export to Quantity or Time when every evaluated schedule item and matrix
        /// item uses that mode, otherwise Mixed.
        /// </summary>
        public CostEstimateCalculationMode SpecificCalculationModel { get; set; }

        public DirectCostEstimatesReportXLSXExportContext(CostEstimatesReportModel reportModel,
            IDirectCostEstimatesReportOptionsViewModel optionsViewModel)
        {
            ReportModel = reportModel;
            OptionsViewModel = optionsViewModel;

            // Only heading and schedule item rows use bold text. Headings are dark blue on a pale
            // blue fill.
            HeadingCellFormatting = new XlCellFormatting
            {
                Font = new XlFont
                {
                    Name = "Arial",
                    Bold = true,
                    Size = 8,
                    SchemeStyle = XlFontSchemeStyles.None,
                    Color = XlColor.FromArgb(0, 0, 139)
                },
                Fill = XlFill.SolidFill(XlColor.FromArgb(230, 230, 255))
            };

            ScheduleItemFormatting = new XlCellFormatting
            {
                Font = new XlFont
                {
                    Name = "Arial",
                    Bold = true,
                    Size = 8,
                    SchemeStyle = XlFontSchemeStyles.None
                },
                Fill = XlFill.SolidFill(XlColor.FromArgb(176, 196, 222))
            };

            // No fill is set here. For each line, the export service copies only this font into a
            // new format and adds a fill only when the line has a highlight.
            CostEstimateLineFormatting = new XlCellFormatting
            {
                Font = new XlFont
                {
                    Name = "Arial",
                    Size = 8,
                    SchemeStyle = XlFontSchemeStyles.None
                }
            };

            // The arrow formats use the Wingdings font, so characters written with them appear as
            // Wingdings glyphs. They use the same fill as the matching text formats, so the arrow
            // and text cells of an open or close row share a background.
            GroupResourceOpenCloseArrowFormatting = new XlCellFormatting
            {
                Font = new XlFont
                {
                    Name = "Wingdings",
                    Size = 8,
                    SchemeStyle = XlFontSchemeStyles.None
                },
                Fill = XlFill.SolidFill(XlColor.FromArgb(238, 221, 238))
            };

            GroupResourceOpenCloseFormatting = new XlCellFormatting
            {
                Font = new XlFont
                {
                    Name = "Arial",
                    Size = 8,
                    SchemeStyle = XlFontSchemeStyles.None
                },
                Fill = XlFill.SolidFill(XlColor.FromArgb(238, 221, 238))
            };

            MatrixItemOpenCloseArrowFormatting = new XlCellFormatting
            {
                Font = new XlFont
                {
                    Name = "Wingdings",
                    Size = 8,
                    SchemeStyle = XlFontSchemeStyles.None
                },
                Fill = XlFill.SolidFill(XlColor.FromArgb(238, 221, 238))
            };

            MatrixItemOpenCloseFormatting = new XlCellFormatting
            {
                Font = new XlFont
                {
                    Name = "Arial",
                    Size = 8,
                    SchemeStyle = XlFontSchemeStyles.None
                },
                Fill = XlFill.SolidFill(XlColor.FromArgb(238, 221, 238))
            };
        }
    }
}
