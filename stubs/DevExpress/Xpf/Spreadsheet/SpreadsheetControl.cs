// Stands in for DevExpress.Xpf.Spreadsheet.SpreadsheetControl, the spreadsheet editor of the desktop
// client's (006) spreadsheet view: a plain control holding the workbook it loads (as the bytes it is
// given, saved back as they are) and its read-only state (nothing is parsed or rendered).
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Spreadsheet;

namespace DevExpress.Spreadsheet
{
    public enum DocumentFormat
    {
        Xlsx
    }
}

namespace DevExpress.Xpf.Spreadsheet
{
    public class SpreadsheetControl : Control
    {
        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register(nameof(ReadOnly), typeof(bool), typeof(SpreadsheetControl));

        private byte[] _document = Array.Empty<byte>();

        public bool ReadOnly
        {
            get => (bool)GetValue(ReadOnlyProperty);
            set => SetValue(ReadOnlyProperty, value);
        }

        public bool LoadDocument(byte[] buffer, DocumentFormat format)
        {
            _document = buffer ?? Array.Empty<byte>();
            return true;
        }

        public byte[] SaveDocument(DocumentFormat format) => _document;
    }
}
