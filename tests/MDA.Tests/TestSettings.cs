using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The tests share the install's databases and the process-wide SQLite function registrations: run them one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("MDA.Tests.ServerTestsFirst", "MDA.Tests")]

namespace MDA.Tests
{
    /// <summary>Runs the tests over the test server (collection Server) first, the others after them in xunit's order. The model's
    /// cache handlers (ModelObjectProvider's, a definition list's) are registered once in a process, when the first definition list
    /// is built, for the tables whose cache definitions are loaded then: in the programs a login has loaded them; a test that builds
    /// definitions in memory before any login (InMemoryModel) would leave the process without the handlers.</summary>
    public class ServerTestsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return new DefaultTestCollectionOrderer().OrderTestCollections(testCollections).OrderBy(c => c.DisplayName != "Server");
        }
    }
}
