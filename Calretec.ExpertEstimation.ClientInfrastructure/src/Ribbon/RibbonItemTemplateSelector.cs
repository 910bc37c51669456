using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views;

/// <summary>
/// Draws a ribbon button whose content carries a Name and a ToolTip (shown when key tips are on):
/// the name as the caption with the tool tip under it.
/// </summary>
public class RibbonItemTemplateSelector : DataTemplateSelector
{
    private static readonly DataTemplate NameAndToolTipTemplate = CreateTemplate();

    public override DataTemplate SelectTemplate(object item, DependencyObject container) =>
        item == null ? null : NameAndToolTipTemplate;

    private static DataTemplate CreateTemplate()
    {
        var panel = new FrameworkElementFactory(typeof(StackPanel));
        var name = new FrameworkElementFactory(typeof(TextBlock));
        name.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Name"));
        panel.AppendChild(name);
        var toolTip = new FrameworkElementFactory(typeof(TextBlock));
        toolTip.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("ToolTip"));
        toolTip.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
        panel.AppendChild(toolTip);
        var template = new DataTemplate { VisualTree = panel };
        template.Seal();
        return template;
    }
}
