// Stands in for DevExpress.Xpf.Charts as the client infrastructure (007) uses it: the date-time
// axis grid alignment.
namespace DevExpress.Xpf.Charts
{
    public enum DateTimeGridAlignment
    {
        Millisecond,
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Quarter,
        Year
    }
}
