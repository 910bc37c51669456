// Stand-in for System.Windows.ResizeMode of WPF's PresentationFramework (absent under Mono): whether
// a window can be resized, as the client's popup dialogs give it in their window settings.
namespace System.Windows
{
    public enum ResizeMode
    {
        NoResize = 0,
        CanMinimize = 1,
        CanResize = 2,
        CanResizeWithGrip = 3
    }
}
