// Namespaces a few files use without importing them.
global using System;
global using System.Collections.Generic;
