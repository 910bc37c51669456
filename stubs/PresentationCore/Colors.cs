// Stand-ins for WPF PresentationCore types (absent under Mono) that the client's types name, so its
// assembly scan loads them: Colors (the colours it reads), Brushes (the brushes its warnings are
// written in), FreezableCollection<T> (a binding collection's base), and KeyboardDevice with
// InputManager and KeyStates (a test keyboard's base).
// Nothing is drawn and no keyboard is read.
namespace System.Windows.Media
{
    public static class Colors
    {
        public static Color Transparent => Color.FromArgb(0x00, 0xFF, 0xFF, 0xFF);

        public static Color Yellow => Color.FromArgb(0xFF, 0xFF, 0xFF, 0x00);
    }

    public static class Brushes
    {
        public static SolidColorBrush Black { get; } = new SolidColorBrush();

        public static SolidColorBrush Green { get; } = new SolidColorBrush();

        public static SolidColorBrush Red { get; } = new SolidColorBrush();
    }
}

namespace System.Windows
{
    public class FreezableCollection<T> : Freezable
    {
        protected override Freezable CreateInstanceCore() => new FreezableCollection<T>();
    }
}

namespace System.Windows.Input
{
    public sealed class InputManager
    {
    }

    [Flags]
    public enum KeyStates
    {
        None = 0,
        Down = 1,
        Toggled = 2
    }

    public abstract class KeyboardDevice
    {
        protected KeyboardDevice(InputManager inputManager)
        {
        }

        protected abstract KeyStates GetKeyStatesFromSystem(Key key);
    }
}
