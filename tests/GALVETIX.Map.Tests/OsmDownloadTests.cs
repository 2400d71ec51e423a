using GALVETIX.Map.MapEngine;
using GALVETIX.Map.OsmDatabase.Download.Objects;
using Xunit;

namespace GALVETIX.Map.Tests
{
    public class OsmDownloadTests
    {
        [Fact]
        public void Informer_SplitsAreaIntoPiecesOfAtMostMaxInterval()
        {
            // Corners in any order; 0.025 x 0.005 degrees at the 0.01 maximum gives 3 x 1 pieces.
            var informer = new OsmDownloadInformer(new GeoPoint(10.025, 20.0), new GeoPoint(10.0, 20.005));
            Assert.Equal(10.0, informer.LatMin);
            Assert.Equal(20.005, informer.LonMax);
            Assert.Equal(3, informer.LatCount);
            Assert.Equal(0.025 / 3, informer.LatInterval, 12);
            Assert.Equal(1, informer.LonCount);
            Assert.Equal(3, informer.TotalPiecesCount);
        }

        [Fact]
        public void Piece_UrlStringIsTheOsmBoundingBoxWithInvariantDecimals()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var piece = new DownloadRegionPiece(new GeoPoint(10.5, 20.25), new GeoPoint(11.5, 21.75));
                Assert.Equal("http://api.openstreetmap.org/api/0.6/map?bbox=20.25,11.5,21.75,10.5", piece.UrlString);
                Assert.False(piece.IsLoaded);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
