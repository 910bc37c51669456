// Stand-ins for System.Windows.Media.ImageSource and the Imaging.BitmapImage of WPF's
// PresentationCore (absent under Mono), as the client's ribbon gives its items glyphs: a bitmap
// keeps the address of its image; nothing is decoded or drawn.
namespace System.Windows.Media
{
    public abstract class ImageSource : DependencyObject
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
    }

    public class BitmapImage : BitmapSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}
