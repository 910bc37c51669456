/*
 * Kinds of UI element a help item can describe; each member carries a lower-case Description text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;

public enum SavvyHelpElementType
{
    [Description("column")]
    GridColumn,
    [Description("window")]
    Window,
    [Description("action")]
    Action,
    [Description("field")]
    Field,
    [Description("page")]
    Page
}
