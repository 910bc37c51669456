namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;
    using ClientInfrastructure.Ribbon.Enum;

    public class RibbonGroupAttribute : Attribute
    {
        /// <summary>
        /// Order sets the action's position within the given ribbon group.
        /// </summary>
        public RibbonGroupAttribute(RibbonGroup ribbonGroup, int order)
        {
            RibbonGroup = ribbonGroup;
            Order = order;
        }

        public RibbonGroup RibbonGroup { get; set; }
        public int Order { get; set; }
    }
}
