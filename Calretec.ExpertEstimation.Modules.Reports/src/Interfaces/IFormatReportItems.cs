/*
 * Exposes per-item report formatting: an exclusion flag, bold, italics, underline, and an optional
 * WPF highlight Color.
 */
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Modules.Reports.Interfaces
{
    public interface IFormatReportItems
    {
        bool IsExcluded { get; }
        
        bool IsBold { get; }
        
        bool IsItalics { get; }
        
        bool IsUnderlined { get; }
        
        Color? Highlight { get; }
    }
}
