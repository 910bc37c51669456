/*
 * Code-behind for a user control that loads its XAML and adds one bindable Header string, so a
 * parent can set the control's heading text through a binding or style.
 */
using System.Windows;
using System.Windows.Controls;

using Button = System.Windows.Controls.Button;
using UserControl = System.Windows.Controls.UserControl;

namespace Calretec.ExpertEstimation.Modules.Reports.Controls
{
    public partial class GroupItemSelectionControl : UserControl
    {
        /// <summary>
        /// Registered without metadata, so Header defaults to null and a change runs no callback.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof (string), typeof (GroupItemSelectionControl));

        public GroupItemSelectionControl()
        {
            InitializeComponent();
        }

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
    }
}
