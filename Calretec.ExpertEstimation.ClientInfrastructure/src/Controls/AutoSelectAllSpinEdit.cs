using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// A spin edit that automatically selects all its text when it receives focus,
    /// including when focused by a mouse click.
    /// </summary>
    public class AutoSelectAllSpinEdit : SpinEdit
	{
		bool _isGetFocus;

        /// <summary>
        /// Initializes a new instance with select-all on focus enabled.
        /// </summary>
        public AutoSelectAllSpinEdit()
		{
            SelectAllOnGotFocus = true;
		}

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
            base.OnGotKeyboardFocus(e);           
			// The flag records keyboard focus so that the mouse-up that follows a click can select
			// all, since the click would otherwise place the caret and undo the selection made on
			// focus.
			_isGetFocus = true;
		}

		protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
		{
            base.OnPreviewMouseLeftButtonUp(e);

			// Only the first mouse-up after focus selects everything; later clicks can position
			// the caret normally.
			if (_isGetFocus)
			{
				SelectAll();
                _isGetFocus = false;	
			}
		}
	}
}
