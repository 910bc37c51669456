/*
 * Contract that creates a product component's shortcuts, checks that all of a product's shortcuts
 * exist, and removes them.
 */
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.Core.Engine;

public interface IShortcutFactory
{
    bool CreateShortcuts(
        ProductDescription product,
        ComponentDescription component);

    bool DoAllShortcutsExist(ProductDescription product);

    void RemoveShortcuts(ProductDescription product);
}
