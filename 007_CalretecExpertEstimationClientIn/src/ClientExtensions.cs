using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// The client's name for an enum member's Description text: the same as 008's
    /// EnumExtensions.ToDescription. Declared in the client's root namespace so every client file
    /// sees it, whichever Extensions namespace it imports.
    /// </summary>
    public static class EnumsExtensions
    {
        public static string GetDescription(this Enum value) => value.ToDescription();
    }
}

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// Reads the attributes (RibbonPage, RibbonCaption, RibbonKeyTip, ...) placed on the members of
    /// the ribbon enums: the same lookup as 008's EnumExtensions.GetAttribute.
    /// </summary>
    public static class RibbonEnumExtensions
    {
        public static T GetAttribute<T>(this Enum value) where T : Attribute =>
            EnumExtensions.GetAttribute<T>(value);
    }
}
