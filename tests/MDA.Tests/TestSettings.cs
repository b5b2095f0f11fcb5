using Xunit;

// The tests share the install's databases and the process-wide SQLite function registrations: run them one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
