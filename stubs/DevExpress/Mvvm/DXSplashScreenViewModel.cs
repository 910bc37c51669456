// Stands in for DevExpress.Mvvm.DXSplashScreenViewModel: the data a splash screen shows.
namespace DevExpress.Mvvm
{
    public class DXSplashScreenViewModel
    {
        public string Title { get; set; }

        public string Status { get; set; }

        public double Progress { get; set; }
    }
}
