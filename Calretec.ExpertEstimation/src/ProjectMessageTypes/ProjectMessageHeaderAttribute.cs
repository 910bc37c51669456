using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    /// <summary>
    /// Gets the display name header for a message
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ProjectMessageHeaderAttribute : Attribute
    {
        /// <summary>
        /// The heading to display for a message
        /// </summary>
        public ProjectMessageHeading Heading { get; private set; }

        /// <summary>
        /// Constructs a new instance of the <see cref="ProjectMessageHeaderAttribute"/> class.
        /// </summary>
        public ProjectMessageHeaderAttribute(ProjectMessageHeading heading)
        {
            // The heading is fixed when the attribute is created. The attribute can only be
            // applied to classes.
            Heading = heading;
        }
    }
}
