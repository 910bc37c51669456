/*
 * Ribbon contract: categories and a replaceable context-menu collection, both
 * BindableCollectionEx, a ConstructCategories call, and lock scope from IHaveLockScope.
 */
using Caliburn.Micro;

using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IRibbonActionManager : IHaveLockScope
    {
        BindableCollectionEx<Category> Categories { get; }
        BindableCollectionEx<RibbonItem> ContextMenuItems { get; set; }

        void ConstructCategories();
    }
}
