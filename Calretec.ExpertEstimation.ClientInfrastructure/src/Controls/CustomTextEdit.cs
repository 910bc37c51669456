using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Key = System.Windows.Input.Key;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls;

public class CustomTextEdit : TextEdit
{
    #region Constructors

    public CustomTextEdit()
    {
        PreviewKeyDown += CustomTextEditPreviewKeyDown;
        AcceptsReturn = true;
        TextWrapping = TextWrapping.Wrap;
        VerticalContentAlignment = VerticalAlignment.Top;
        VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Arrow keys are claimed by the editor so caret movement stays inside the text rather than
    /// moving between grid cells.
    /// </summary>
    protected override bool NeedsKey(Key key, ModifierKeys modifiers)
    {
        // according to the manual this method tells the editor which key presses to handle internally.
        // We want up and down to allow the function macro editor to handle up and down. And, in addition to that, we wante left and right.
        if (key == Key.Down)
        {
            return true;
        }

        if (key == Key.Up)
        {
            return true;
        }

        if (key == Key.Left)
        {
            return true;
        }

        if (key == Key.Right)
        {
            return true;
        }

        return base.NeedsKey(key, modifiers);
    }

    public void CustomTextEditPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            // Plain Enter in a grid cell closes the editor; Ctrl+Enter, or Enter outside a grid,
            // inserts a line break.
            EnterKeyPressed(e.KeyboardDevice.Modifiers == ModifierKeys.Control);
            e.Handled = true;
        }
    }

    private void EnterKeyPressed(bool ctrlKeyPressed)
    {
        if (!ctrlKeyPressed)
        {
            if (DataContext is GridCellData gridCellData)
            {
                gridCellData.View.CloseEditor();

                return;
            }
        }

        InsertNewLine();
    }

    private void InsertNewLine()
    {
        int caretIndex = CaretIndex;
        Text = Text.Insert(caretIndex, System.Environment.NewLine);
        // The caret moves past the whole newline, which may be two characters long.
        CaretIndex = caretIndex + System.Environment.NewLine.Length;
    }

    #endregion
}
