// Stands in for namespaces of the Sytarix runtime that the compiled xBase code imports but uses no
// type from (Sytarix.Data, Sytarix.Windows.Forms, Sytarix.IO).
namespace Sytarix.Data { }
namespace Sytarix.Windows.Forms { }
namespace Sytarix.IO { }
