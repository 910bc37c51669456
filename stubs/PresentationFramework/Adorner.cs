// Stand-ins for System.Windows.Documents.Adorner and AdornerLayer of WPF's PresentationFramework
// (absent under Mono): the client's drag-drop managers hold a drop hint and its layer in fields,
// so the cost estimate screens, which own one, load under Mono. Nothing is drawn.
namespace System.Windows.Documents
{
    public abstract class Adorner : FrameworkElement
    {
    }

    public class AdornerLayer : FrameworkElement
    {
    }
}
