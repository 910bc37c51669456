/*
 * Wraps a page sequence in a DevExpress default page category by assigning that same enumerable as
 * its PagesSource. A null sequence throws ArgumentNullException, while an empty one is accepted
 * and yields a category with no pages.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Collections.Generic;
    using DevExpress.Xpf.Ribbon;

    /// <summary>
    ///     Factory for class <see cref="RibbonDefaultPageCategory" />
    /// </summary>
    public static class RibbonDefaultPageCategoryFactory
    {
        public static RibbonDefaultPageCategory Create(IEnumerable<RibbonPage> pagesSource)
        {
            if (pagesSource == null)
            {
                throw new ArgumentNullException(nameof(pagesSource));
            }

            return new RibbonDefaultPageCategory
            {
                PagesSource = pagesSource
            };
        }
    }
}
