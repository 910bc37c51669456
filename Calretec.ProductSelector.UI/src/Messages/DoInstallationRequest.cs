/*
 * Immutable message describing one installation run: the product, the components to act on, the
 * action, and whether it runs online or offline. InstallationServices publishes it with a single
 * component or, for a whole-product install, every component.
 */
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Infrastructure;

namespace Calretec.ProductSelector.UI.Messages;

public sealed class DoInstallationRequest
{
    public ProductDescription Product { get; }

    public ComponentDescription[] Components { get; }

    public InstallActionType InstallActionType { get; }

    public InstallationType InstallationType { get; }

    public DoInstallationRequest(
        ProductDescription product,
        ComponentDescription[] components,
        InstallActionType installActionType,
        InstallationType installationType)
    {
        Product = product;
        Components = components;
        InstallActionType = installActionType;
        InstallationType = installationType;
    }
}
