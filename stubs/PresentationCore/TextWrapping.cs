// Stand-in for System.Windows.TextWrapping of WPF's PresentationCore (absent under Mono): how a
// text block wraps its text, as the client's ribbon item template sets it.
namespace System.Windows
{
    public enum TextWrapping
    {
        WrapWithOverflow,
        NoWrap,
        Wrap
    }
}
