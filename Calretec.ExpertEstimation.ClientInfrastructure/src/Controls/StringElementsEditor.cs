using DevExpress.Xpf.Editors;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// The editor counterpart of FormulaEditor for text built from string elements: picking an
    /// item from its popup replaces the partly typed name with the item's text
    /// (BaseEditorStringItemStrategy).
    /// </summary>
    public class StringElementsEditor : BaseEditor
    {
        protected override EditStrategyBase CreateEditStrategy()
        {
            return new BaseEditorStringItemStrategy<StringElementsEditor>(this);
        }
    }
}
