namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;

    /// <summary>
    ///     Marks an action as being nested in another. This is mainly used for Persistent ribbon functionality as
    ///     UI elements whereas the actions themselves are added as IScreen elements
    /// </summary>
    public class RibbonItemParentAttribute : Attribute
    {
        /// <summary>
        /// Holds the type of the action this one is nested under.
        /// </summary>
        public RibbonItemParentAttribute(Type parentAction)
        {
            ParentAction = parentAction;
        }

        public Type ParentAction { get; }
    }
}
