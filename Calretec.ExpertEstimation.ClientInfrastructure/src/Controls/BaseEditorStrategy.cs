/*
 * Narrows the combo box's drop-down list to entries whose filter column starts with the partial
 * function name taken from the end of the editor text, as extracted by
 * FunctionExtensions.GetPartialFunctionName. When the editor raises UserRequestingPopup, the
 * strategy sets a flag, reruns the auto-search on the editor's full text and clears the flag.
 * While the flag is set, the filter uses Editor.Text instead of the auto-search text. An empty
 * partial name then shows every entry, where it would otherwise show none.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls;

public class BaseEditorStrategy<TEditor> :
    DevExpress.Xpf.Editors.EditStrategy.ComboBoxEditStrategy
    where TEditor : DevExpress.Xpf.Editors.ComboBoxEdit,
                    IHaveUserRequestingPopupEvent,
                    IHandleFunctionSelect,
                    IHaveSelectionStatus
{
    #region Constructors

    public BaseEditorStrategy(TEditor editor, string columnNameToFilter)
        : base(editor)
    {
        _columnNameToFilter = columnNameToFilter;
        editor.UserRequestingPopup += MyAutocompleteOnUserRequestingPopup;
    }

    #endregion

    #region Implementation

    private void MyAutocompleteOnUserRequestingPopup(object sender, System.EventArgs eventArgs)
    {
        // The flag only matters if CreateDisplayFilterCriteria runs during this synchronous
        // AutoSearchTextChanged call, so it is cleared straight afterwards.
        _userIsRequestingPopup = true;
        AutoSearchTextChanged(Editor.Text);
        _userIsRequestingPopup = false;
    }

    public override void UpdateDisplayFilter()
    {
        // the user enters a text and then requests the popup
        // then we use the full text instead of the part after the last # to show all matching entries
        ItemsProvider.SetDisplayFilterCriteria(CreateDisplayFilterCriteria(AutoSearchText), CurrentDataViewHandle);
    }

    private DevExpress.Data.Filtering.CriteriaOperator CreateDisplayFilterCriteria(string text)
    {
        string partialFunctionName = FunctionExtensions.GetPartialFunctionName(_userIsRequestingPopup ? Editor.Text : text);

        if (string.IsNullOrEmpty(partialFunctionName))
        {
            // A constant true lets every row through, which fills the popup the user asked for; a
            // constant false empties the list while nothing has been typed.
            return new DevExpress.Data.Filtering.ConstantValue(_userIsRequestingPopup);
        }

        // For example, a partial name of "Su" keeps rows whose column value is "Sum" or
        // "Substring" and drops "Max".
        return new DevExpress.Data.Filtering.FunctionOperator(
            DevExpress.Data.Filtering.FunctionOperatorType.StartsWith,
            new DevExpress.Data.Filtering.OperandProperty(_columnNameToFilter),
            partialFunctionName);
    }

    #endregion

    #region Fields

    private readonly string _columnNameToFilter;
    private bool _userIsRequestingPopup;

    #endregion
}
