/*
 * Carries whether the Ctrl key is pressed, set at construction and changeable afterwards.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls;

public class CtrlPressEventArgs : System.EventArgs
{
    #region Constructors

    public CtrlPressEventArgs(bool isPressed)
    {
        IsPressed = isPressed;
    }

    #endregion

    #region Properties

    public bool IsPressed { get; set; }

    #endregion
}
