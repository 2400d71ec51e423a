using System.Collections.Generic;
using System.IO;
using GALVETIX.Map.Objects;
using Xunit;

namespace GALVETIX.Map.Tests
{
    public class MapObjectsTests
    {
        [Fact]
        public void MapPoints_RoundTripAsZonesStoreThem()
        {
            // As MapPolygon writes its points and reads them back with new MapPoint(reader).
            var points = new List<MapPoint> { new MapPoint(55.75, 37.62), new MapPoint(-33.9, 151.2) };
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            foreach (var p in points) p.Serialize(writer);
            Assert.Equal(32, stream.Length); // two doubles each, latitude first

            stream.Position = 0;
            var reader = new BinaryReader(stream);
            var first = new MapPoint(reader);
            var second = new MapPoint(); // as PolicyInfoTimerBase restores its previous point
            second.Deserialize(reader);
            Assert.Equal(55.75, first.Latitude);
            Assert.Equal(37.62, first.Longitude);
            Assert.Equal(-33.9, second.Latitude);
            Assert.Equal(151.2, second.Longitude);
        }

        [Fact]
        public void Place_RoundTripsAsTheAddressSearchReplyCarriesIt()
        {
            var stream = new MemoryStream();
            new Place { Name = "Main Street 1", Latitude = 48.85, Longitude = 2.35 }.Serialize(new BinaryWriter(stream));
            new Place { Name = null }.Serialize(new BinaryWriter(stream));

            stream.Position = 0;
            var reader = new BinaryReader(stream);
            var place = new Place(reader);
            Assert.Equal("Main Street 1", place.Name);
            Assert.Equal(48.85, place.Latitude);
            Assert.Equal(2.35, place.Longitude);
            Assert.Equal(string.Empty, new Place(reader).Name); // a nameless place is written as ""
        }
    }
}
