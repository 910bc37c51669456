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

namespace Calretec.ExpertEstimation
{
    /// <summary>
    /// 008's string helpers, reachable from client files that import only the client's own
    /// Extensions namespace (written there as "using Extensions;"). Declared in the enclosing
    /// namespace of every client file, so it is found before the imported copies and the call is
    /// never ambiguous in files that import 008's Extensions as well.
    /// </summary>
    public static class ClientStringExtensions
    {
        public static string FormatWith(this string format, params object[] args) => StringExtensions.FormatWith(format, args);

        public static bool IsNotNullOrWhiteSpace(this string value) => StringExtensions.IsNotNullOrWhiteSpace(value);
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
