/*
 * Runs both ends of the chunked transfer in one process: the server side is BuffStockService,
 * found by name in BuffStock's assembly and called by reflection, and the client side is
 * BuffStock. Download replays the client loop: the stock's first GetNextFetchInfo goes to
 * GetFirstBytes, Init takes the answer, then NeedLoad, GetExtendBytes and Add repeat until the
 * payload is whole. The tests check that the bytes come back unchanged, how many requests that
 * takes, when a token is handed out, and that tokens keep two downloads apart until one is
 * removed.
 */
using System;
using System.Reflection;
using Welroren.MDA.Base;
using Xunit;

namespace MDA.Tests.Base
{
    /// <summary>Chunked download of a large payload (DownloadCache, FetchDetla, FetchAllTable): the server keeps the bytes
    /// under a token and hands out the first chunk (BuffStockService.GetFirstBytes), the client (BuffStock) asks for
    /// the rest chunk by chunk (GetExtendBytes) until it holds the whole payload.</summary>
    public class BuffStockTests
    {
        /// <summary>
        /// GetType with throwOnError true makes a missing type fail when the class initialises,
        /// instead of yielding null.
        /// </summary>
        static readonly Type service = typeof(BuffStock).Assembly.GetType("Welroren.MDA.Base.BuffStockService", true);

        static object Call(Type type, object target, string name, params object[] args)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            // Unwrapping TargetInvocationException lets the tests see the called method's own
            // exception, which ThrowsAny relies on at the end of the concurrency test.
            try { return type.GetMethod(name, all).Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>The client loop of ProviderFactoryAccessorProxy.DownloadCache against the server's service.</summary>
        static byte[] Download(byte[] payload, int chunk, out int requests, out int token)
        {
            BuffStock stock = new BuffStock();
            stock.Size = chunk;
            // The stock's fetch info carries Size = chunk, so the server cuts the first answer to
            // that size.
            BuffStockInitInfo first = (BuffStockInitInfo)Call(service, null, "GetFirstBytes", payload, Call(typeof(BuffStock), stock, "GetNextFetchInfo"));
            token = first.Token;
            Call(typeof(BuffStock), stock, "Init", first);
            requests = 1;
            while ((bool)Call(typeof(BuffStock), stock, "NeedLoad"))
            {
                // Caps the loop, so a stock whose NeedLoad never turns false fails the test
                // instead of hanging it.
                Assert.True(++requests < 100, "the download does not end");
                stock.Add((byte[])Call(service, null, "GetExtendBytes", Call(typeof(BuffStock), stock, "GetNextFetchInfo")));
            }
            return stock.Result;
        }

        /// <summary>
        /// Worked counts: 10 bytes in chunks of 4 arrive as 4+4+2, which is three requests, and 12
        /// bytes arrive as 4+4+4. 4 bytes fit in the first answer, which is one request. 200000
        /// bytes in chunks of 65536 arrive as three full chunks (196608 bytes) plus 3392, which is
        /// four requests.
        /// </summary>
        [Theory]
        [InlineData(0, 4, 1)]
        [InlineData(3, 4, 1)]
        [InlineData(4, 4, 1)]
        [InlineData(10, 4, 3)]
        [InlineData(12, 4, 3)]
        [InlineData(200000, 0x10000, 4)]
        public void PayloadArrivesWholeInChunks(int length, int chunk, int expectedRequests)
        {
            byte[] payload = new byte[length];
            new Random(length).NextBytes(payload);
            int requests, token;
            Assert.Equal(payload, Download(payload, chunk, out requests, out token));
            Assert.Equal(expectedRequests, requests);
            // A token is expected only when the first chunk leaves bytes behind: 4 bytes in chunks
            // of 4 give token 0.
            Assert.Equal(length > chunk, token != 0);
        }

        [Fact]
        public void NoPayloadGivesAnEmptyResult()
        {
            int requests, token;
            Assert.Empty(Download(null, 4, out requests, out token));
            Assert.Equal(0, token);
        }

        [Fact]
        public void TokensKeepConcurrentDownloadsApartAndEndWithRemove()
        {
            BuffStockFetchInfo first = new BuffStockFetchInfo { Size = 2 };
            BuffStockInitInfo a = (BuffStockInitInfo)Call(service, null, "GetFirstBytes", new byte[] { 1, 2, 3 }, first);
            BuffStockInitInfo b = (BuffStockInitInfo)Call(service, null, "GetFirstBytes", new byte[] { 7, 8, 9, 10 }, first);
            Assert.NotEqual(a.Token, b.Token);
            // Start 2 and Size 2 take the third and fourth bytes of b ({9, 10}), but only the one
            // remaining byte of a's three, which is a short tail.
            Assert.Equal(new byte[] { 9, 10 }, Call(service, null, "GetExtendBytes", new BuffStockFetchInfo { Token = b.Token, Start = 2, Size = 2 }));
            Assert.Equal(new byte[] { 3 }, Call(service, null, "GetExtendBytes", new BuffStockFetchInfo { Token = a.Token, Start = 2, Size = 2 }));
            // Removing a's token drops its stored bytes, so the next fetch with that token throws.
            new DownloadServices().RemoveExtendBytes(a.Token);
            Assert.ThrowsAny<Exception>(() => Call(service, null, "GetExtendBytes", new BuffStockFetchInfo { Token = a.Token, Start = 2, Size = 2 }));
        }
    }
}
