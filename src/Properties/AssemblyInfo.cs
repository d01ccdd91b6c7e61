using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("PetriDotNet")]
[assembly: AssemblyDescription("Editor and simulator of Petri nets")]
[assembly: AssemblyProduct("PetriDotNet")]
[assembly: ComVisible(false)]

// .pn files store this version and FileHandlingHelper compares it on open.
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

[assembly: InternalsVisibleTo("PetriDotNet.Tests")]
