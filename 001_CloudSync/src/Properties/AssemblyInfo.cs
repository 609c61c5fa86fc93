// The program's own test project (tests/CloudSync.Tests) calls its internal classes (CloudAccess).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CloudSync.Tests")]
