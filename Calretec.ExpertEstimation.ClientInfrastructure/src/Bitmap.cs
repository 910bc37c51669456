/*
 * Loads a large-size icon image by name, returning null when the name is null or empty.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using System.Windows.Media.Imaging;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    public static class Bitmap
    {
        public static BitmapImage TryLoadIcon(string name)
        {
            BitmapImage imageBitmap = null;
            if(!string.IsNullOrEmpty(name))
            {
                // The URL comes from Icons.GetUrlFor for the large size.
                imageBitmap = new BitmapImage(Icons.GetUrlFor(IconSize.Large, name));
            }
            return imageBitmap;
        }
    }
}
