/*
 * Code-behind for a formula editor that loads its XAML and swaps in a
 * BaseEditorTokenMetadataStrategy, built around this instance, as its edit strategy.
 */
using DevExpress.Xpf.Editors.Popups;
using System.Windows;
using DevExpress.Xpf.Editors;
using FluentValidation;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    public partial class FormulaEditor
    {
        public FormulaEditor()
        {
            InitializeComponent();
        }

        protected override EditStrategyBase CreateEditStrategy()
        {
            return new BaseEditorTokenMetadataStrategy<FormulaEditor>(this);
        }
    }
}
