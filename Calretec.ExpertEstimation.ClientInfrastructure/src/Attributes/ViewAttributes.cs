using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Attributes
{
    /// <summary>
    /// The fixed identity of a view model: ribbon actions and saved layouts name it by this Guid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ViewIdAttribute : Attribute
    {
        /// <summary>
        /// The text must be a valid Guid; otherwise reading the attribute throws.
        /// </summary>
        public ViewIdAttribute(string viewId)
        {
            ViewId = new Guid(viewId);
        }

        public Guid ViewId { get; }
    }

    /// <summary>
    /// The help topic shown for a view model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ViewModelSavvyHelpTargetAttribute : Attribute
    {
        public ViewModelSavvyHelpTargetAttribute(SavvyHelpTarget savvyHelpTarget)
        {
            SavvyHelpTarget = savvyHelpTarget;
        }

        public SavvyHelpTarget SavvyHelpTarget { get; }
    }

    /// <summary>
    /// The tool tip text of an item (e.g. a backstage entry).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ToolTipDescriptionAttribute : Attribute
    {
        public ToolTipDescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }

    /// <summary>
    /// An enum member whose description is built at run time: Format filled with the value found
    /// under Key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RunTimeEnumDescriptionAttribute : Attribute
    {
        public RunTimeEnumDescriptionAttribute(string key, string format)
        {
            Key = key;
            Format = format;
        }

        public string Key { get; }

        public string Format { get; }
    }

    /// <summary>
    /// Marks the enum member that stands for the user's own choice in a combo box.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CustomComboBoxOptionAttribute : Attribute
    {
    }

    /// <summary>
    /// The lowest client version that can read a saved layout of this model; older layouts are
    /// discarded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ViewLayoutModelMinimumClientVersionAttribute : Attribute
    {
        public ViewLayoutModelMinimumClientVersionAttribute(string version)
        {
            Version = new Version(version);
        }

        public Version Version { get; }
    }
}
