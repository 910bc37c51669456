/*
 * Code-behind for a report options user control; it only loads its XAML-defined content through
 * InitializeComponent and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Controls
{
    public partial class GeneralReportOptionsControl : UserControl
    {
        public GeneralReportOptionsControl()
        {
            InitializeComponent();
        }
    }
}
