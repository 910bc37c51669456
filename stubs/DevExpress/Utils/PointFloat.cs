// Stands in for DevExpress.Utils.PointFloat (the DevExpress report engine's control location type, not served).
namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
