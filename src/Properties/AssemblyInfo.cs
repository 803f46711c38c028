using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VELVEMEX.Tests")]
