using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("JalbeLio.Tests")]
