namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;

    /// <summary>
    ///     Marks an action as one that shouldn't be shown in the ribbon.
    /// </summary>
    public class InvisibleActionAttribute : Attribute
    {
    }
}
