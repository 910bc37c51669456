/*
 * Contract for creating, checking and removing a product's shortcuts; ShortcutFactory implements
 * it with desktop and Start Menu .lnk files.
 */
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IShortcutFactory
    {
        void CreateShortcuts(ProductDescriptionViewModel product, ComponentDescriptionViewModel component);
        bool DoAllShortcutsExist(ProductDescriptionViewModel product);
        void RemoveShortcuts(ProductDescriptionViewModel product);
    }
}
