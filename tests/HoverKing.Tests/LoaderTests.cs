using GalroVan.HoverKing.Backends;
using UnityEngine;
using Xunit;

namespace HoverKing.Tests
{
    public class LoaderTests
    {
        class Host : MonoBehaviour { }

        [Fact]
        public void LoaderHandsAStreamingAssetsFileToItsCallbackOnTheFrames()
        {
            EngineHost.Reset();
            var host = new GameObject("host").AddComponent<Host>();
            string text = null;
            host.LoadTextFromStreamingAssets("GameAssets", "RaceLeagues.json", loaded => text = loaded);

            Assert.Null(text);
            Assert.True(EngineHost.RunUntil(() => text != null, 10));
            Assert.Contains("\"RaceCourse\"", text);
        }

        [Fact]
        public void RestClientEncodingKeepsNonAsciiText()
        {
            const string text = "{\"Name\":\"호버 킹 ✓\"}";
            Assert.Equal(text, RestClient.Decoding(RestClient.Encoding(text)));
            Assert.Equal("e30=", RestClient.Encoding("{}"));
        }
    }
}
