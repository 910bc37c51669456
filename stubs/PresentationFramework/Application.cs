// Stand-in for System.Windows.Application of WPF's PresentationFramework (absent under Mono): there is
// no WPF application under Mono, so there is no current one, hence no dispatcher (the client's
// DispatcherHelper then raises no change notice).
namespace System.Windows
{
    public class Application : Threading.DispatcherObject
    {
        public static Application Current => null;
    }
}
