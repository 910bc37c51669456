namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;

    /// <summary>
    ///     Marks a property on view model that allows for actions to be placed in ribbon
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AllowedActionOnViewModelAttribute : Attribute
    {
    }
}
