namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;

    /// <summary>
    ///     Marks an action as one that should only be visible in DEBUG (for testing) only. It will not be in the RELEASE (for
    ///     customer) ribbon build.
    /// </summary>
    public class RibbonForTestingOnlyAttribute : Attribute
    {
    }
}
