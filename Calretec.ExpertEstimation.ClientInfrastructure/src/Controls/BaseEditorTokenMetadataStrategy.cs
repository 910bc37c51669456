/*
 * Accepts a token metadata entry from the popup. It completes the typed partial name with the rest
 * of the token's name and puts brackets around define names that IsUsableAsDefine rejects.
 * Function tokens get a parenthesis appended, or an empty pair if they take no parameters. The
 * text is set as the editor value, and afterwards the editor is told through OnFunctionSelected.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls;

public class BaseEditorTokenMetadataStrategy<TEditor> : BaseEditorStrategy<TEditor>
    where TEditor : DevExpress.Xpf.Editors.ComboBoxEdit,
                    IHaveUserRequestingPopupEvent,
                    IHandleFunctionSelect,
                    IHaveSelectionStatus
{
    #region Constructors

    public BaseEditorTokenMetadataStrategy(TEditor editor)
        : base(editor, "Name")
    {
        _editor = editor;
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
        // A null selection leaves the text untouched.
        if (editValue == null)
        {
            return;
        }

        var tokenMetadata = (TokenMetadataViewModel)editValue;

        // Any token that is not a define is treated as a function.
        bool isFunction = !tokenMetadata.IsDefine;

        // This is to remove the function name filter.
        string unrelatedText = tokenMetadata.Name.Substring(FunctionExtensions.GetPartialFunctionName(EditBox.Text).Length);
        // If the text is "x+Su", the partial name is "Su" and the token is "Sum", the remainder is
        // "m" and the new text is "x+Sum". The partial name must not be longer than the token
        // name, or Substring throws.
        string newText = EditBox.Text + unrelatedText;

        if (tokenMetadata.IsDefine)
        {
            // Define name.
            string defineName = tokenMetadata.Name.TrimStart('#');

            // The remainder lacks a leading '#' when the user has already typed the '#'. In that
            // case '[' goes right after the last '#' in the text and ']' goes at the end: with
            // text "#my" and name "#my def", the result is "#[my def]".
            if (!unrelatedText.StartsWith("#"))
            {
                int positionOfHashChar = EditBox.Text.LastIndexOf('#');

                if (!defineName.IsUsableAsDefine())
                {
                    newText = EditBox.Text.Insert(positionOfHashChar + 1, "[") + unrelatedText + "]";
                }
            }
            else
            {
                // Here nothing of the name has been typed, so the whole define is appended in
                // brackets. With text "a+" and name "#my def", the result is "a+#[my def]".
                if (!defineName.IsUsableAsDefine())
                {
                    newText = EditBox.Text + "#[" + defineName + "]";
                }
            }
        }

        if (isFunction)
        {
            newText += "(";

            // A function with no parameters is closed at once, for example "Now" becomes "Now()".
            if (!tokenMetadata.Parameters.Any())
            {
                newText += ")";
            }
        }

        var editor = (TEditor)Editor;

        try
        {
            editor.IsItemBeingSelected = true;
            // The value is written as a ValueChanging update, while the string-item strategy uses
            // TextInput.
            ValueContainer.SetEditValue(newText, DevExpress.Xpf.Editors.Validation.Native.UpdateEditorSource.ValueChanging);
        }
        finally
        {
            editor.IsItemBeingSelected = false;
        }

        UpdateDisplayText();

        // any function needs special handling
        if (isFunction)
        {   
            // This runs only after the text and display are updated, and it passes the full token
            // name rather than the typed part.
            _editor.OnFunctionSelected(tokenMetadata.Name);
        }
    }

    #endregion

    #region Fields

    private readonly TEditor _editor;

    #endregion
}
