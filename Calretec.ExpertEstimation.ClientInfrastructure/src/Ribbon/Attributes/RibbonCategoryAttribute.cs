/*
 * Attribute that carries a single RibbonCategory value, given to its constructor and still
 * writable through the property afterwards.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;
    using ClientInfrastructure.Ribbon.Enum;

    public class RibbonCategoryAttribute : Attribute
    {
        public RibbonCategoryAttribute(RibbonCategory ribbonCategory)
        {
            RibbonCategory = ribbonCategory;
        }

        public RibbonCategory RibbonCategory { get; set; }
    }
}
