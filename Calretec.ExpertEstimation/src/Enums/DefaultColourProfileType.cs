/*
 * Colour profile choices: Default at 0, followed by three named variants.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public enum DefaultColourProfileType
    {
        Default,
        Deuteranopia,
        Protanopia,
        Tritanopia
    }
}
