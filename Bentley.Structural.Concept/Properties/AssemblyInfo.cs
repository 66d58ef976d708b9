using System.Runtime.CompilerServices;

// The tests and the example that plays the engine's part reach Module1 and the module's other
// internal types.
[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("Concept")]
