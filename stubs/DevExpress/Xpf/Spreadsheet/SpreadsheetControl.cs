// Stands in for DevExpress.Xpf.Spreadsheet.SpreadsheetControl, the spreadsheet editor of the desktop
// client's (006) spreadsheet view: a plain control holding the workbook bytes it is given and its
// read-only state (nothing is parsed or rendered).
using System;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Spreadsheet
{
    public class SpreadsheetControl : Control
    {
        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register(nameof(ReadOnly), typeof(bool), typeof(SpreadsheetControl));

        public bool ReadOnly
        {
            get => (bool)GetValue(ReadOnlyProperty);
            set => SetValue(ReadOnlyProperty, value);
        }

        /// <summary>
        /// The workbook as bytes (XLSX as given).
        /// </summary>
        public byte[] DocumentBytes { get; set; } = Array.Empty<byte>();
    }
}
