/*
 * Creates a ribbon page from a set of groups. Its caption tracks the DisplayName of the view model
 * held in the Tag of the enclosing page category.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Data;
    using DevExpress.Xpf.Ribbon;
    using ViewModels;

    /// <summary>
    ///     Factory for class <see cref="RibbonPage" />
    /// </summary>
    public static class RibbonPageFactory
    {
        public static RibbonPage Create(string name, string keyTip, IEnumerable<RibbonPageGroup> groupsSource)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (groupsSource == null)
            {
                throw new ArgumentNullException(nameof(groupsSource));
            }

            var ribbonPage = new RibbonPage
            {
                KeyTip = keyTip,
                GroupsSource = groupsSource
            };

            // The binding searches upward for the nearest RibbonPageCategoryBase and reads
            // Tag.DisplayName one way. When that path does not resolve, for example in a category
            // whose Tag has no DisplayName, the name argument is shown instead. keyTip is not
            // checked and may be null.
            ribbonPage.SetBinding(RibbonPage.CaptionProperty, new Binding("Tag.DisplayName")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor)
                {
                    AncestorType = typeof(RibbonPageCategoryBase)
                },
                Mode = BindingMode.OneWay,
                FallbackValue = name
            });

            return ribbonPage;
        }
    }
}
