using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Attributes
{
    /// <summary>
    ///     Marks a property on a project message type with the type of message, allowing us to check props based on type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ProjectMessageTypeAttribute : Attribute
    {
        /// <summary>
        /// Only properties may carry this attribute, and at most one per property.
        /// </summary>
        public ProjectMessageTypeAttribute(ProjectMessageType projectMessageType)
        {
            ProjectMessageType = projectMessageType;
        }

        public ProjectMessageType ProjectMessageType { get; set; }
    }
}
