/*
 * Two static strings, settable at run time, that hold an identifier and a namespace prefix.
 */
namespace Calretec.ProductSelector.UI.Engine
{
    public static class CalretecAssembly
    {
        public static string Identifier = $@"Calretec";
        public static string ExcludeStartingWith = "Calretec.ProductSelector.";
    }
}
