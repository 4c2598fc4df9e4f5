using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Presentation.Tests")]
