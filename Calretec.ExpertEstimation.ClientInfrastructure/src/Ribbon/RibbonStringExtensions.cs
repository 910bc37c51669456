namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

public static class RibbonStringExtensions
{
    /// <summary>
    /// Keeps the text before the first "Action", so "PrintAction" gives "Print"; text without
    /// "Action" makes Substring throw ArgumentOutOfRangeException.
    /// </summary>
    public static string AdjustActionName(this string @this)
    {
        return @this.Substring(0, @this.IndexOf("Action"));
    }
}
