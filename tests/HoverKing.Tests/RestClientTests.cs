/*
 * Checks that RestClient's Encoding and Decoding round-trip non-ASCII text, and that encoding "{}"
 * gives a fixed string.
 */
using GalroVan.HoverKing.Backends;
using Xunit;

namespace HoverKing.Tests
{
    public class RestClientTests
    {
        [Fact]
        public void RestClientEncodingKeepsNonAsciiText()
        {
            // Non-ASCII characters would not survive an ASCII-only encoding.
            const string text = "{\"Name\":\"호버 킹 ✓\"}";
            Assert.Equal(text, RestClient.Decoding(RestClient.Encoding(text)));
            Assert.Equal("e30=", RestClient.Encoding("{}"));
        }
    }
}
