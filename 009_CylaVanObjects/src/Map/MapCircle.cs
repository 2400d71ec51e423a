using System.Data.Common;
using System.Drawing;
using System.IO;

using CylaVan.Objects.ImportExport.Attributes;
using GALVETIX.Lock;
using GALVETIX.Map.Objects;
using BelneLin;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.Map
{
    [TransferableClass(typeof(Properties.Resources), "MapCircles", ObjectType.MapCircle, false)]
    public class MapCircle : RestrictedMapObject
    {
        #region Constants

        /// <summary>
        /// Version stamp written first in the database blob; the reader reads it but takes the same
        /// layout for any value.
        /// </summary>
        private const int C_VERSION = 1;

        /// <summary>
        /// Gets default polygon color.
        /// </summary>
        public static Color C_DEFAULT_COLOR => Color.Blue;

        /// <summary>
        /// Gets minimal radius.
        /// </summary>
        public const double MinRadius = 10;

        /// <summary>
        /// Gets maximum radius.
        /// </summary>
        public const double MaxRadius = 10000;

        /// <summary>
        /// Gets default radius.
        /// </summary>
        public const double DefaultRadius = 1000;

        #endregion

        #region Variables

        /// <summary>
        /// Circle center.
        /// </summary>
        private MapPoint m_center = new MapPoint();

        /// <summary>
        /// Gets circle radius.
        /// </summary>
        [DoubleImportExport("Radius", RequiredProperty = true, MinValue = MinRadius, MaxValue = MaxRadius)]
        public double Radius { get; set; } = DefaultRadius;

        /// <summary>
        /// Circle color.
        /// </summary>
        private Color m_color = C_DEFAULT_COLOR;

        /// <summary>
        /// Whether the circle is drawn filled or only as an outline.
        /// </summary>
        private bool m_fillRegion = true;

        /// <summary>
        /// Fill transparency (0 - 100).
        /// </summary>
        private byte m_fillTransparency = 90;

        /// <summary>
        /// Stays all-zero until RecalculateBounds runs; no constructor or deserializer shown calls
        /// it, so Bounds can be empty after loading.
        /// </summary>
        private MapRegionBoundingBox m_bounds = new MapRegionBoundingBox();

        #endregion

        public MapCircle()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MapCircle class.
        /// </summary>
        /// <param name="mapPolygon">Polygon.</param>
        public MapCircle(MapCircle mapPolygon)
        {
            Update(mapPolygon);
        }

        /// <summary>
        /// Initializes a new instance of the MapCircle class.
        /// </summary>
        /// <param name="reader"><see cref="BinaryReader"/> class.</param>
        public MapCircle(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Initializes a new instance of the MapCircle class.
        /// </summary>
        /// <param name="reader">Data reader.</param>
        public MapCircle(DbDataReader reader)
        {
            Deserialize(reader);
        }

        public MapCircle(int id) : base(id)
        {
        }
        #region Properties
        /// <summary>
        /// Gets or sets MiniMapObject type.
        /// </summary>
        public override ObjectType ObjectType => ObjectType.MapCircle;

        /// <summary>
        /// Gets or sets the map object name.
        /// </summary>
        [StringImportExport("Name", 200, AllowEmpty = false, RequiredProperty = true, Unique = true)]
        public override string Name
        {
            get => base.Name;
            set => base.Name = value;
        }

        /// <summary>
        /// Gets or sets the MiniMapPolygon description.
        /// </summary>
        [StringImportExport("Description", 2000)]
        public override string Description
        {
            get => base.Description;
            set => base.Description = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns center polygon latitude and longitude coordinates.
        /// </summary>
        /// <param name="latitude">Latitude.</param>
        /// <param name="longitude">Longitude.</param>
        public void GetPolygonCenter(out double latitude, out double longitude)
        {
            latitude = m_center.Latitude;
            longitude = m_center.Longitude;
        }

        /// <summary>
        /// Gets or sets center position.
        /// </summary>
        [MapPointExportImport("Center", RequiredProperty = true)]
        public MapPoint Center
        {
            get => m_center;
            set => m_center = value;
        }

        /// <summary>
        /// Gets or sets polygon color.
        /// </summary>
        [ColorImportExport("Color")]
        public Color Color
        {
            get => m_color;
            set => m_color = value;
        }

        [BooleanImportExport("FillRegion")]
        public bool FillRegion
        {
            get => m_fillRegion;
            set => m_fillRegion = value;
        }

        /// <summary>
        /// Gets or sets fill transparency (0 - 100).
        /// </summary>
        [ByteImportExport("FillTransparency", MaxValue = 100)]
        public byte FillTransparency
        {
            get => m_fillTransparency;
            set => m_fillTransparency = value;
        }

        /// <summary>
        /// Serializes object.
        /// </summary>
        /// <param name="writer"><see cref="BinaryWriter"/> class.</param>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                // The stream order here (base, color, fill flag, transparency, radius, center)
                // must match Deserialize below field by field.
                writer.Write(m_color.ToArgb());
                writer.Write(m_fillRegion);
                writer.Write(m_fillTransparency);

                writer.Write(Radius);
                m_center.Serialize(writer);
            }
        }

        /// <summary>
        /// Deserializes object data.
        /// </summary>
        /// <param name="reader"><see cref="BinaryReader"/> class.</param>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);

                // Read in exactly the order Serialize writes; any change to one side shifts every
                // later field.
                m_color = Color.FromArgb(reader.ReadInt32());
                m_fillRegion = reader.ReadBoolean();
                m_fillTransparency = reader.ReadByte();

                Radius = reader.ReadDouble();
                m_center = new MapPoint(reader);
            }
        }

        /// <summary>
        /// Serializes data to database.
        /// </summary>
        /// <param name="cmd">CLR-command.</param>
        public override void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(cmd);

                using (var content = new MemoryStream())
                {
                    using (var writer = new BinaryWriter(content))
                    {
                        // The database blob puts radius and center before the style fields, unlike
                        // the stream layout above, so the two formats are not interchangeable.
                        writer.Write(C_VERSION);

                        writer.Write(Radius);
                        m_center.Serialize(writer);

                        writer.Write(m_color.ToArgb());
                        writer.Write(m_fillRegion);
                        writer.Write(m_fillTransparency);
                    }

                    cmd.AddParameter("data", content.ToArray());
                }
            }
        }

        /// <summary>
        /// Deserializes object data.
        /// </summary>
        /// <param name="reader">Data reader.</param>
        public override void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                int ord = reader.GetOrdinal("data");
                // A null blob keeps the defaults from the constructor: radius 1000, blue, filled,
                // transparency 90.
                if (reader.IsDBNull(ord)) return;

                using (var stream = new MemoryStream((byte[])reader["data"]))
                {
                    using (var br = new BinaryReader(stream))
                    {
                        int version = br.ReadInt32();

                        Radius = br.ReadDouble();
                        m_center = new MapPoint(br);

                        m_color = Color.FromArgb(br.ReadInt32());
                        m_fillRegion = br.ReadBoolean();
                        m_fillTransparency = br.ReadByte();
                    }
                }
            }
        }

        public override void RecalculateBounds()
        {
            // The half extents in degrees both use the center latitude, so the box is wider in
            // longitude degrees away from the equator for the same radius.
            var halfLat = GPSUtils.MetersToDegreesLat(m_center.Latitude, Radius);
            var halfLon = GPSUtils.MetersToDegreesLon(m_center.Latitude, Radius);

            // Axis-aligned box that encloses the circle; points in its corners are inside the box
            // but outside the circle.
            m_bounds = new MapRegionBoundingBox(
                m_center.Latitude - halfLat,
                m_center.Longitude - halfLon,
                m_center.Latitude + halfLat,
                m_center.Longitude + halfLon);
        }

        public override MapRegionBoundingBox Bounds => m_bounds;

        #endregion
    }
}
