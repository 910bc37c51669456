/*
 * Lets a property be tagged with a resource field; the parameterless constructor leaves
 * ResourceType at the enum's default value.
 */
using System;

namespace Calretec.ExpertEstimation.Dtos
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MapToResourceFieldAttribute : Attribute
    {
        public MapToResourceFieldAttribute()
        {

        }
        public MapToResourceFieldAttribute(Resources.ResourceFields resourceType)
        {
            ResourceType = resourceType;
        }

        public Resources.ResourceFields ResourceType { get; private set; }
    }
}
