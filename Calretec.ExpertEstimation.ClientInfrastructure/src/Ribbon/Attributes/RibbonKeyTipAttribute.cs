/*
 * Attribute that holds one key tip string, taken from its constructor and writable later through
 * the property.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;

    public class RibbonKeyTipAttribute : Attribute
    {
        public RibbonKeyTipAttribute(string keyTip)
        {
            KeyTip = keyTip;
        }

        public string KeyTip { get; set; }
    }
}
