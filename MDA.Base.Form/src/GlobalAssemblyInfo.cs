using System.Reflection;

[assembly: AssemblyVersion("3.1.4199.26962")]
