namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;

    /// <summary>
    ///     Marks an action as one that does not retrieve its <see cref="ICanExecuteSetter" /> either from the action itself
    ///     (since it isn't one) or a child action. It therefore retrieves its <see cref="ICanExecuteSetter" /> from the owning
    ///     view model via <see cref="RibbonOwnerViewIdAttribute" />.
    /// </summary>
    public class IsDynamicRibbonActionAttribute : Attribute
    {
    }
}
