/*
 * Holds the read-only fields shared by every line of a code allocation report: text, formula, line
 * number, quantity, resource and unit, plus the exclusion and text styling flags required by
 * IFormatReportItems. The protected constructor sets each value once, so a derived line type
 * passes all of them through base and cannot change them afterwards.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations
{
    using System.Windows.Media;

    using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

    public abstract class CodeAllocationReportItemModelBase : IFormatReportItems
    {
        protected CodeAllocationReportItemModelBase(string description, string formula, int lineNumber, decimal? quantity, string resource, string unit, bool isExcluded, bool isBold, bool isItalics, bool isUnderlined, Color? highlight)
        {
            this.Description = description;
            this.Formula = formula;
            this.LineNumber = lineNumber;
            this.Quantity = quantity;
            this.Resource = resource;
            this.Unit = unit;
            this.IsExcluded = isExcluded;
            this.IsBold = isBold;
            this.IsItalics = isItalics;
            this.IsUnderlined = isUnderlined;
            this.Highlight = highlight;
        }

        public string Description { get; }

        public string Formula { get; }

        public int LineNumber { get; }

        /// <summary>
        /// Quantity is nullable, so a line may carry no quantity at all.
        /// </summary>
        public decimal? Quantity { get; }

        public string Resource { get; }

        public string Unit { get; }
        /// <summary>
        /// The exclusion flag and styling values below come from the line they describe and are
        /// reported exactly as passed in.
        /// </summary>
        public bool IsExcluded { get; }
        public bool IsBold { get; }
        public bool IsItalics { get; }
        public bool IsUnderlined { get; }
        public Color? Highlight { get; }
    }
}
