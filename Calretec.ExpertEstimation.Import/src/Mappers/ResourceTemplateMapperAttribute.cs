/*
 * Attribute that tags a class with one ResourceType, read back through the ResourceType property.
 * AllowMultiple false limits it to one use per class.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ResourceTemplateMapperAttribute : Attribute
    {
        private readonly ResourceType _resourceType;

        public ResourceTemplateMapperAttribute(ResourceType resourceType)
        {
            _resourceType = resourceType;
        }

        public ResourceType ResourceType
        {
            get { return _resourceType; }
        }
    }
}
