/*
 * Holds one line of a metric calculation sheet: its id, number, description and formula, the
 * formatting flags, a highlight colour and a total. The line number is validated on construction,
 * and the highlight arrives as a SerializableColor that is cast back to a nullable Color.
 */
using System;
using System.Windows.Media;
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public class MetricCalculationSheetLineDomainModel : IMetricCalculationSheetLineDomainModel
    {
        private int _lineNumber;

        public MetricCalculationSheetLineDomainModel(Guid id, int lineNumber, string description, string formula,
            bool isItalics, bool isBold, bool isUnderlined, SerializableColor highlight)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Formula = formula;
            IsItalics = isItalics;
            IsBold = isBold;
            IsUnderlined = isUnderlined;
            Highlight = (Color?)highlight;
        }

        public Guid Id { get; }

        public int LineNumber
        {
            get { return _lineNumber; }
            private set
            {
                // Numbers below 1 throw, for example 0. The setter is private, so this check runs
                // only from the constructor; uniqueness of line numbers is checked separately by
                // the sheet.
                if (value < 1)
                {
                    throw new ArgumentException("Line number must be greater than zero");
                }

                _lineNumber = value;
            }
        }

        public string Description { get; }

        public string Formula { get; set; }

        public bool IsItalics { get; }

        public bool IsBold { get; set; }

        public bool IsUnderlined { get; set; }

        public Color? Highlight { get; set; }

        public decimal? Total { get; set; }
    }
}
