using System.Runtime.CompilerServices;

// The summarizer connection is internal; its tests reach it directly.
[assembly: InternalsVisibleTo("Fennorix.Integrations.Tests")]
