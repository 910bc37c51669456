/*
 * Code-behind for a fallback view that reports the type of whatever DataContext it was given.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Default
{
    public partial class DefaultView : UserControl
    {
        public DefaultView()
        {
            InitializeComponent();
        }

        public string DataContextTypeName
        {
            // With no DataContext both properties give "Unknown"; a string context gives "String"
            // here and "System.String" below.
            get { return DataContext == null ? "Unknown" : DataContext.GetType().Name; }
        }

        public string DataContextTypeFullName
        {
            get { return DataContext == null ? "Unknown" : DataContext.GetType().FullName; }
        }
    }
}
