using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GALVETIX.Time;
using Xunit;

public class DateTimeExTests
{
    // 07:08:09 at +03:00 is 04:08:09 UTC; +03:00 is not the zone of most test machines.
    static readonly DateTimeOffset Dto = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.FromHours(3));
    static readonly DateTime Utc = new DateTime(2024, 5, 6, 4, 8, 9, DateTimeKind.Utc);

    [Fact]
    public void HoldsUtcAndOffsetAndConverts()
    {
        var d = new DateTimeEx(Dto);
        Assert.Equal(Utc, d.UtcDateTime);
        Assert.Equal(TimeSpan.FromHours(3), d.Offset);
        Assert.Equal(Utc.ToLocalTime(), (DateTime)d);
        Assert.Equal(Dto, (DateTimeOffset)d);
        Assert.Equal(Dto.DateTime, ((DateTimeOffset)d).DateTime); // clock at the stored offset
        var tokyo = TimeZoneInfo.CreateCustomTimeZone("T9", TimeSpan.FromHours(9), "T9", "T9");
        Assert.Equal(new DateTime(2024, 5, 6, 13, 8, 9), d.GetLocalTime(tokyo));
        Assert.Equal(new DateTime(2024, 5, 6, 4, 8, 9), d.MakeUtcAsLocal().LocalDateTime);
        Assert.Equal(Utc.ToLocalTime().TimeOfDay, d.MakeLocalAsUtc().UtcDateTime.TimeOfDay);
    }

    [Fact]
    public void UnspecifiedKindKeepsTheClockReading()
    {
        var u = new DateTimeEx(2024, 1, 2, 3, 4, 5, DateTimeExKind.Unspecified);
        Assert.True(u.IsUnspecified);
        Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), u.LocalDateTime);
        Assert.Equal(TimeSpan.Zero, u.Offset);
        Assert.Equal(DateTimeExKind.Local, DateTimeExKind.Client);
        Assert.Equal(DateTimeExKind.Utc, DateTimeExKind.UTC);
    }

    [Fact]
    public void ArithmeticAndComparisonUseTheUtcInstant()
    {
        var d = new DateTimeEx(Dto);
        var later = d.AddHours(2);
        Assert.Equal(Utc.AddHours(2), later.UtcDateTime);
        Assert.Equal(d.Offset, later.Offset);
        Assert.Equal(TimeSpan.FromHours(2), later - d);
        Assert.True(d < later && later > d && d != later);
        Assert.True(d == Utc);
        Assert.True(d == new DateTimeEx(Utc)); // same instant, other offset
        Assert.Equal(-1, d.CompareTo(later));
        Assert.Equal(Utc.AddMinutes(-30), (d - TimeSpan.FromMinutes(30)).UtcDateTime);
    }

    [Fact]
    public void ParsesAndFormats()
    {
        var d = DateTimeEx.Parse("2024-05-06T07:08:09+03:00");
        Assert.Equal(Utc, d.UtcDateTime);
        Assert.Equal("2024-05-06T04:08:09Z", d.ToIso());
        Assert.Equal("2024-05-06 04:08", d.ToString("yyyy-MM-dd HH:mm", DateTimeKind.Utc));
        Assert.True(DateTimeEx.TryParseExact("06.05.2024 04:08:09", "dd.MM.yyyy HH:mm:ss", null, 0, DateTimeExKind.Utc, out var e));
        Assert.Equal(Utc, e.UtcDateTime);
        Assert.False(DateTimeEx.TryParse("not a date", out var f));
        Assert.Equal(DateTimeEx.MinValue, f);
    }

    [Fact]
    public void BinaryFormIsTenBytesAndRoundTrips()
    {
        var d = new DateTimeEx(Utc, new TimeSpan(-5, -30, 0));
        var ms = new MemoryStream();
        new BinaryWriter(ms).Write(d);
        Assert.Equal(10, ms.Length);
        Assert.Equal(0x414A, BitConverter.ToUInt16(ms.ToArray(), 8)); // sign bit + 330 minutes
        ms.Position = 0;
        var back = new BinaryReader(ms).ReadDateTimeEx();
        Assert.Equal(d, back);
        Assert.Equal(d.Offset, back.Offset);
    }

    [Fact]
    public void BinaryFormKeepsTheUnspecifiedFlag()
    {
        var u = new DateTimeEx(2024, 1, 2, 3, 4, 5, DateTimeExKind.Unspecified);
        var ms = new MemoryStream();
        u.Serialize(new BinaryWriter(ms));
        ms.Position = 0;
        var back = DateTimeEx.Deserialize(new BinaryReader(ms));
        Assert.True(back.IsUnspecified);
        Assert.Equal(u.LocalDateTime, back.LocalDateTime);
    }

    [Fact]
    public void RelativeOffsetIsReplacedByTheReadersZoneInServerMode()
    {
        var ms = new MemoryStream();
        new DateTimeEx(Dto).Serialize(new BinaryWriter(ms)); // mode bit clear: ServerMode is off
        try
        {
            DateTimeEx.ServerMode = true;
            ms.Position = 0;
            Assert.Equal(TimeZoneInfo.Local.GetUtcOffset(Utc), DateTimeEx.Deserialize(new BinaryReader(ms)).Offset);
            ms.Position = 0;
            Assert.Equal(TimeSpan.FromHours(3), DateTimeEx.Deserialize(new BinaryReader(ms), true).Offset);
        }
        finally { DateTimeEx.ServerMode = false; }
    }

    [Fact]
    public void DatabaseParametersAndColumns()
    {
        var d = new DateTimeEx(Dto);
        var sql = new SqlCommand();
        d.Serialize(sql, "@t");
        Assert.Equal(Dto, sql.Parameters["@t"].Value);
        Assert.Equal(TimeSpan.FromHours(3), ((DateTimeOffset)sql.Parameters["@t"].Value).Offset);
        DateTimeEx.MinValue.SerializeNullable(sql, "@n", DateTimeEx.MinValue);
        Assert.Equal(DBNull.Value, sql.Parameters["@n"].Value);
        var odbc = new System.Data.Odbc.OdbcCommand();   // any other provider gets the UTC instant
        d.Serialize(odbc, "@t");
        d.SerializeNullable(odbc, "@n", DateTimeEx.MinValue);
        Assert.Equal(Utc, odbc.Parameters["@t"].Value);
        Assert.Equal(Utc, odbc.Parameters["@n"].Value);

        var table = new DataTable();
        table.Columns.Add("t", typeof(DateTime)).DateTimeMode = DataSetDateTime.Utc;
        table.Rows.Add(Utc);
        table.Rows.Add(DBNull.Value);
        using (var reader = table.CreateDataReader())
        {
            reader.Read();
            Assert.Equal(Utc, reader.GetDateTimeEx("t").UtcDateTime);
            reader.Read();
            Assert.Equal(DateTimeEx.MinValue, reader.GetDateTimeEx("t"));
            Assert.Equal(new DateTimeEx(Dto), DateTimeEx.DeserializeNullable(reader, "t", new DateTimeEx(Dto)));
        }
    }

    [Fact]
    public void XmlFormRoundTripsInstantAndOffset()
    {
        var d = new DateTimeEx(Dto);
        Assert.Equal("2024-05-06T07:08:09.0000000+03:00", d.SerializeXml());
        var back = DateTimeEx.DeserializeXml(d.SerializeXml());
        Assert.Equal(d, back);
        Assert.Equal(d.Offset, back.Offset);
        Assert.Equal(DateTimeEx.MaxValue, DateTimeEx.DeserializeXml(DateTimeEx.MaxValue.SerializeXml()));
        Assert.Equal(DateTimeEx.MinValue, DateTimeEx.DeserializeXml(DateTimeEx.MinValue.SerializeXml()));
        Assert.False(DateTimeEx.TryDeserializeXml("garbage", out var bad));
        Assert.Equal(DateTimeEx.MinValue, bad);
        Assert.Equal(d, DateTimeEx.DeserializeXml(null, d));
        Assert.Null(DateTimeEx.DeserializeXml("x", (DateTimeEx?)null));
    }

    [Fact]
    public void NetSerializationKeepsTheInstantAndConvertibleGivesTheLocalClock()
    {
        var d = new DateTimeEx(Dto);
        var ms = new MemoryStream();
        new BinaryFormatter().Serialize(ms, d);
        ms.Position = 0;
        Assert.Equal(d, (DateTimeEx)new BinaryFormatter().Deserialize(ms));
        Assert.Equal(d.LocalDateTime, Convert.ToDateTime(d));
        Assert.Equal(Dto, Convert.ChangeType(d, typeof(DateTimeOffset)));
        Assert.Throws<InvalidCastException>(() => Convert.ToInt32(d));
    }

    [Fact]
    public void TypeConverterMapsDateTime()
    {
        var conv = TypeDescriptor.GetConverter(typeof(DateTimeEx));
        Assert.IsType<DateTimeExConverter>(conv);
        Assert.Equal(new DateTimeEx(Utc), conv.ConvertFrom(Utc));
        Assert.Equal(Utc.ToLocalTime(), conv.ConvertTo(new DateTimeEx(Utc), typeof(DateTime)));
        Assert.Equal("", conv.ConvertTo(DateTimeEx.MinValue, typeof(string)));
        Assert.False(conv.CanConvertFrom(typeof(string)));
    }
}
