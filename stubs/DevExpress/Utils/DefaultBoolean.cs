// Stands in for DevExpress.Utils.DefaultBoolean (DevExpress's three-state flag, not served).
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
