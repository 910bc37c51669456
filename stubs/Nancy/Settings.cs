// Stand-in for Nancy 1.x: Nancy.StaticConfiguration and Nancy.Json.JsonSettings (global switches).
namespace Nancy
{
    public static class StaticConfiguration
    {
        /// <summary>When false, an unhandled error with no OnError response shows its stack trace
        /// in the 500 page.</summary>
        public static bool DisableErrorTraces { get; set; } = true;
    }
}

namespace Nancy.Json
{
    public static class JsonSettings
    {
        /// <summary>The longest JSON text, in characters, that responses may carry.</summary>
        public static int MaxJsonLength { get; set; } = 102400;

        /// <summary>When false (the default) property names are written in camel case.</summary>
        public static bool RetainCasing { get; set; }
    }
}
