// Stands in for the CDX index engine's work area (LansaLin._DBFCDX), whose native code (022) is
// left out of the build: a DBF table (024) that the DBFCDX driver (023) extends with its FPT memo
// support. CDX orders are not available through it: order calls report an unsupported operation.
using System.IO;

namespace LansaLin
{
    public abstract class _DBFCDX : DBF
    {
    }
}
