using Calretec.ProductSelector.Contracts;
using System;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services;

/// <summary>
/// Defines a service to retrieve the release notes location for a component upgrade.
/// </summary>
public interface IComponentUpgradeReleaseNotesService
{ 
    /// <summary>
    /// Retrieve the release notes file Uri for the the update component in relation to the installed component.
    /// </summary>
    Task<string> GetUpgradeReleaseNotesUriAsync(ProductDescription product, ComponentDescription component);
}
