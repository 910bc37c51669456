/*
 * When the drop-down opens, finds the popup list box and copies each item's Boolean IsEnabled
 * property, if it has one, onto that item's container. Item objects can then disable their own
 * entries without any interface.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls;

public class ComboBoxEditEx : DevExpress.Xpf.Editors.ComboBoxEdit
{
    #region Constructors

    public ComboBoxEditEx()
    {
        PopupOpened += ComboBoxEditEx_PopupOpened;
    }

    #endregion

    #region Implementation

    private void ComboBoxEditEx_PopupOpened(object sender, System.Windows.RoutedEventArgs e)
    {
        var p = DevExpress.Xpf.Editors.Native.LookUpEditHelper.GetVisualClient((DevExpress.Xpf.Editors.ComboBoxEdit)sender).InnerEditor as DevExpress.Xpf.Editors.Popups.PopupListBox;

        if (p is null)
        {
            return;
        }

        foreach (var item in p.Items)
        {
            // A null container, for example one not yet generated, is skipped by the check below.
            var container = (DevExpress.Xpf.Editors.ComboBoxEditItem)p.ItemContainerGenerator.ContainerFromItem(item);
            var pInfo = item.GetType().GetProperty("IsEnabled");

            // Only a property of exact type bool qualifies; a bool? property has type code Object
            // and is ignored.
            if (container != null && pInfo != null && System.Type.GetTypeCode(pInfo.PropertyType) == System.TypeCode.Boolean)
            {
                container.IsEnabled = (bool)pInfo.GetValue(item);
            }
        }
    }

    #endregion
}
