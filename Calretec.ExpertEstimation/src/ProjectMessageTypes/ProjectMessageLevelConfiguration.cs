namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    /// <summary>Represents a configuration settings object for a ProjectMessageType.</summary>
    public class ProjectMessageLevelConfiguration
    {
        /// <summary>Gets the unique name for the message type.
        /// <para>Must be unique across all message types / configs, to make sure the correct class is restored to from serialization</para>
        /// </summary>
        public string Name { get; }

        /// <summary>Gets the display name of the message type.  This may differ from the Name.  It is the name exposed to the UX.</summary>
        public string DisplayName { get; }

        /// <summary>Gets the optional description of the message type.</summary>
        public string Description { get; }

        /// <summary>Gets the level (severity) for this given error message.</summary>
        public ProjectMessageLevel Level { get; }

        /// <summary>Gets the heading for this given error message.</summary>
        public ProjectMessageHeading Heading { get; }

        /// <summary>Initializes a new instance of the of the ProjectMessageType <see cref="ProjectMessageLevelConfiguration" /> class.</summary>
        public ProjectMessageLevelConfiguration(string name, string displayName, string description, ProjectMessageLevel level, ProjectMessageHeading heading)
        {

            // Name is used to restore the correct message class from serialization, so it must be
            // unique across all configurations. The constructor does not check this.
            Name = name;
            DisplayName = displayName;
            Description = description;
            // Level is this configuration's severity. It is stored separately from any message's
            // DefaultLevel.
            Level = level;
            Heading = heading;
        }
    }
}
