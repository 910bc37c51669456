/*
 * Accepts a plain string from the popup by replacing the trailing partial function name in the
 * text box with the chosen string, and writes the result as the editor's value while flagging the
 * editor as selecting an item.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls;

public class BaseEditorStringItemStrategy<TEditor> : BaseEditorStrategy<TEditor>
    where TEditor : DevExpress.Xpf.Editors.ComboBoxEdit,
                    IHaveUserRequestingPopupEvent,
                    IHandleFunctionSelect,
                    IHaveSelectionStatus
{
    #region Constructors

    /// <summary>
    /// The column name defaults to "DisplayColumn" and is filtered with a StartsWith match in the
    /// base class.
    /// </summary>
    public BaseEditorStringItemStrategy(TEditor editor, string columnNameToFilter = "DisplayColumn")
        : base(editor, columnNameToFilter)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Given the EditValue of a ListItem (result being an object).
    /// Sets the editor EditValue.
    /// </summary>
    /// <param name="editValue">the value contained in a list box item</param>
    protected override void AcceptPopupValueInternal(object editValue)
    {
        string newFunction = (string)editValue;
        string existingText = EditBox.Text;
        // If the text is "A+Su" and the partial name is "Su", the kept prefix is "A+", so choosing
        // "Sum" gives "A+Sum".
        string unrelatedText = existingText.Substring(0, existingText.Length - FunctionExtensions.GetPartialFunctionName(existingText).Length);
        string newText = unrelatedText + newFunction;
        var editor = (TEditor)Editor;

        try
        {
            // The finally block clears IsItemBeingSelected even when SetEditValue throws, so the
            // editor cannot be left in the selecting state.
            editor.IsItemBeingSelected = true;
            ValueContainer.SetEditValue(newText, DevExpress.Xpf.Editors.Validation.Native.UpdateEditorSource.TextInput);
        }
        finally
        {
            editor.IsItemBeingSelected = false;
        }

        UpdateDisplayText();
    }

    #endregion
}
