/*
 * Marks a field with an icon name, which the constructor stores and the setter can replace.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;

[AttributeUsage(AttributeTargets.Field)]
public sealed class IconAttribute : Attribute
{
    public string IconName { get; set; }

    public IconAttribute(string iconName)
    {
        IconName = iconName;
    }
}
