// The program's own test project (tests/CloudSync.Tests) calls its internal classes (CloudAccess).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CloudSync.Tests")]

// The program's version (the build generates no assembly info): sent in the upgrade check and
// shown in the windows and the tray.
[assembly: System.Reflection.AssemblyVersion("1.0.0.0")]
