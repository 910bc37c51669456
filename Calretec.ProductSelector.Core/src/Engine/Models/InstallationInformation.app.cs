/*
 * Pairs a component with its product for one install run. It also carries a settable flag, on by
 * default, for whether the licence agreement is shown.
 */
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.Core.Engine.Models;

public sealed class InstallationInformation
{
    public InstallationInformation(
        ComponentDescription component,
        ProductDescription product)
    {
        Component = component;
        Product = product;
    }

    public ComponentDescription Component { get; }

    public ProductDescription Product { get; }

    public bool ShowLicenceAgreement { get; set; } = true;
}
