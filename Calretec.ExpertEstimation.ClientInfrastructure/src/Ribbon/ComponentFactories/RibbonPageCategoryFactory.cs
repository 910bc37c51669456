/*
 * Creates a contextual ribbon page category for a view model. The view model is stored in Tag and
 * the pages become PagesSource, and the category is set so that its first page is selected when it
 * shows.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Collections.Generic;
    using DevExpress.Xpf.Ribbon;
    using ViewModels;

    /// <summary>
    ///     Factory for class <see cref="RibbonPageCategory" />
    /// </summary>
    public static class RibbonPageCategoryFactory
    {
        public static RibbonPageCategoryBase Create(ViewModel viewModel, IEnumerable<RibbonPage> pages, SelectedPageOnCategoryShowing firstPage)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            if (pages == null)
            {
                throw new ArgumentNullException(nameof(pages));
            }

            // Keeping the view model in Tag lets each page built by RibbonPageFactory bind its
            // caption to Tag.DisplayName through this ancestor category.
            return new RibbonPageCategory
            {
                Tag = viewModel,
                PagesSource = pages,
                SelectedPageOnCategoryShowing = SelectedPageOnCategoryShowing.FirstPage,
            };
        }
    }
}
