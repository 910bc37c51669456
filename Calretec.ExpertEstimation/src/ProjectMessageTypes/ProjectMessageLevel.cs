/*
 * Message levels with implicit values, from DoNotRaise at zero to Error at three. Warning and
 * Error have no Description attribute.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    public enum ProjectMessageLevel
    {
        [Description("Do Not Raise")]
        DoNotRaise,
        [Description("Information")]
        Info,
        Warning,
        Error
    }
}
