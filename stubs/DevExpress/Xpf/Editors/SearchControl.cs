// Stands in for DevExpress.Xpf.Editors.SearchControl (the search box of the desktop client's (006)
// project list): a plain text editor holding the search text a grid filters by.
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class SearchControl : TextEdit
    {
    }
}
