/*
 * Attribute that holds a single RibbonPage enum value, passed to the constructor and writable
 * through its property.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;
    using ClientInfrastructure.Ribbon.Enum;

    public class RibbonPageAttribute : Attribute
    {
        public RibbonPageAttribute(RibbonPage ribbonPage)
        {
            RibbonPage = ribbonPage;
        }

        public RibbonPage RibbonPage { get; set; }
    }
}
