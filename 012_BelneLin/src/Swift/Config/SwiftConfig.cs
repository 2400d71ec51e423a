/*
 * Turns configuration objects into memory blocks laid out in 64-byte pages and packs those blocks
 * into size-limited, checksummed messages. Each object's ToMemBlock or ToMemBlocks takes a running
 * page offset by reference, builds a MemBlock at that offset and advances the offset by the
 * block's PageCount, so blocks come out in the order they sit in memory. A MemBlock renders either
 * as a padded page image (ToDump, Crc16) or as an offset-length-data record (Render), and
 * ToMessage concatenates the records. Regions also turn coordinates and times into fixed-point
 * integers for GPS frames, and GeoPoint clamps coordinates when constructed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Security.Cryptography;

namespace BelneLin.Swift.Config
{
	/// <summary>
	/// A payload tied to a page index; Offset counts 64-byte pages, not bytes.
	/// </summary>
	public class MemBlock
	{
		public byte[] Data;
		public int Offset;

		/// <summary>
		/// Pages the padded image needs: Data length plus an allowance of 1, 2 or 3 bytes for the
		/// length prefix, chosen by length band, then (n + 64) / 64. For 100 bytes: 100 + 1 = 101,
		/// and (101 + 64) / 64 = 2 pages.
		/// </summary>
		public int PageCount
		{
			get
			{
				int nLength = Data.Length;

				if (nLength > 0x4000) 
				{ 
					nLength += 3; 
				}
				else if (nLength > 128) 
				{ 
					nLength += 2; 
				}
				else 
				{ 
					nLength++; 
				}

				return (nLength + 64) / 64; 
			}
		}

		public MemBlock(byte[] data, int offset)
		{
			Data = data;
			Offset = offset;
		}

		/// <summary>
		/// Writes the image at byte Offset * 64: length prefix, data, then 0xFF fill. The fill is
		/// measured from the stream position, so it stops at the next absolute 64-byte boundary.
		/// </summary>
		public void ToDump(Stream stream)
		{
			stream.Seek(Offset * 64, SeekOrigin.Begin);
			Formatter.PackU32var(stream, (uint)Data.Length);
			stream.Write(Data, 0, Data.Length);
			while ((stream.Position & 0x3f) != 0)
			{
				stream.WriteByte(0xff);
			}
		}

		/// <summary>
		/// Builds the same padded image in memory and copies it into data at Offset * 64; data must
		/// reach past the image's end, or the indexing or the copy throws.
		/// </summary>
		public void ToDump(byte[] data)
		{
			MemoryStream stream = new MemoryStream();
			Formatter.PackU32var(stream, (uint)Data.Length);
			stream.Write(Data, 0, Data.Length);
			while ((stream.Position & 0x3f) != 0)
			{
				stream.WriteByte(0xff);
			}

			byte[] bytes = stream.ToArray();

			for (int i = 0; i < bytes.Length; i++)
			{
				if (data[Offset * 64 + i] != 0xff)
					break;
			}
			Array.Copy(bytes, 0, data, Offset * 64, bytes.Length);
		}

		/// <summary>
		/// Passes the same padded image that ToDump writes to calc_crc16 together with init, so a
		/// running value can be carried from one block to the next.
		/// </summary>
		public virtual uint Crc16(uint init)
		{
			MemoryStream stream = new MemoryStream();
			Formatter.PackU32var(stream, (uint)Data.Length);
			stream.Write(Data, 0, Data.Length);
			while ((stream.Position & 0x3f) != 0)
			{
				stream.WriteByte(0xff);
			}
			
			init = Formatter.calc_crc16(stream, init);

			return init;
		}

		/// <summary>
		/// Record form used inside messages: offset and length as variable-length integers, then
		/// the raw data, with no padding.
		/// </summary>
		public void Render(Stream stream)
		{
			Formatter.PackU32var(stream, (uint)Offset);
			Formatter.PackU32var(stream, (uint)Data.Length);
			stream.Write(Data, 0, Data.Length);
		}

		public byte[] ToArray()
		{
			MemoryStream stream = new MemoryStream();
			Render(stream);
			return stream.ToArray();
		}

		/// <summary>
		/// Packs block records into messages of at most nMaxMsgSize bytes. Each message opens with
		/// four bytes: a fixed lead byte, two placeholders that are later overwritten with a
		/// little-endian CRC16 of everything from index 3 on, and a type byte, 0x11 for the first
		/// message and 0x12 for the rest. Returns null when any one record cannot fit beside the
		/// header; an empty list still yields one header-only message.
		/// </summary>
		public static List<byte[]> ToMessage(List<MemBlock> blocks, int nMaxMsgSize)
		{
			List<byte[]> list = new List<byte[]>();

			MemoryStream stream = new MemoryStream(nMaxMsgSize);
			stream.WriteByte(0x70);
			stream.WriteByte(0);
			stream.WriteByte(0);
			stream.WriteByte(0x11);


			for (int i = 0; i < blocks.Count; i++)
			{
				byte[] bytes = blocks[i].ToArray();

				//not possible to add this slot to any message?
				if (bytes.Length > nMaxMsgSize - 4) 
				{
					return null;
				}

				// Example with nMaxMsgSize 64 and records of 30 and 35 bytes: after the first
				// record the position is 34, and 34 + 35 = 69 > 64, so the second record opens a
				// new message.
				if (stream.Position + bytes.Length > nMaxMsgSize)
				{

					byte[] ba = stream.ToArray();
					uint crc16 = Formatter.calc_crc16(ba, 3, ba.Length - 3);
					Formatter.WriteLeUInt16(ba, 1, (ushort)crc16);
					list.Add(ba);

					stream = new MemoryStream(nMaxMsgSize);
					stream.WriteByte(0x70);
					stream.WriteByte(0);
					stream.WriteByte(0);
					stream.WriteByte(0x12);
				}

				stream.Write(bytes, 0, bytes.Length);
			}

			//last block - save as is
			{
				byte[] ba = stream.ToArray();
				uint crc16 = Formatter.calc_crc16(ba, 3, ba.Length - 3);
				Formatter.WriteLeUInt16(ba, 1, (ushort)crc16);
				list.Add(ba);
			}

			return list;
		}

	}

	public class HeaderMemBlock : MemBlock
	{
		public HeaderMemBlock(byte[] data, int offset)
			:base(data, offset)
		{ 
		}

		/// <summary>
		/// Unlike the base, leaves out the length prefix, skips the first four bytes of Data and
		/// pads the rest with 0xFF to 59 bytes. Data must hold at least four bytes; past 63 bytes
		/// nothing is padded.
		/// </summary>
		public override uint Crc16(uint init)
		{
			MemoryStream stream = new MemoryStream();
			// When Data is a SwiftConfigHeader rendering, the skipped bytes are its BlockCount and
			// Crc, so the checksum does not cover its own field.
			stream.Write(Data, 4, Data.Length - 4);
			while (stream.Position < 59)
			{
				stream.WriteByte(0xff);
			}

			init = Formatter.calc_crc16(stream, init);

			return init;
		}
	}

	public class SwiftConfigHeader
	{

		public enum ConfigHeaderAddressFlag : uint
		{
			HandlersPoolOffset=0,
			StartHandlerOffset,
			RegionsOffset,
			TimersHandlersOffset,
			RegionHandlersOffset,
			PinsHandlersOffset,
			MultiTasksOffset,
			AccelerometerHandlersOffset,
			SwiftOptionBoardFeaturesHandlersOffset,
			SwiftRssiReadinessHandlersOffset,
			SwiftReceivedDataHandlersOffset,
		}


		public ushort Crc;
		public ushort BlockCount;
		/// <summary>
		/// Page offsets by index; a zero entry means absent and is left out of the rendering.
		/// </summary>
		public int[] MemOffsets = new int[32];
	

		/// <summary>
		/// Bit i is set when MemOffsets[i] is nonzero; with entries 0 and 2 set, the mask is 5.
		/// </summary>
		private int OffsetsMask()
		{
			int mask = 0;
			for (int i = 0; i < MemOffsets.Length; i++)
			{
				if (MemOffsets[i] != 0) 
				{
					mask |= 1 << i;
				}
			}
			return mask;
		}

		/// <summary>
		/// Big-endian BlockCount and Crc, then the presence mask, then only the nonzero offsets in
		/// index order. A reader needs the mask to know which index each offset belongs to.
		/// </summary>
		public void Render(Stream stream)
		{
			Formatter.WriteBeUInt16(stream, BlockCount);
			Formatter.WriteBeUInt16(stream, Crc);
			Formatter.PackU32var(stream, (uint)(OffsetsMask()));
			for (int i = 0; i < MemOffsets.Length; i++)
			{
				if (MemOffsets[i] != 0)
				{
					Formatter.PackU32var(stream, (uint)MemOffsets[i]);
				}
			}
		}

		public byte[] ToArray()
		{
			MemoryStream stream = new MemoryStream();
			Render(stream);
			return stream.ToArray();
		}
	}

	public class SwiftHandler : SwiftConfigObj
	{
		/// <summary>
		/// Shared by all handlers: the next ID handed to a handler whose ID is still 0.
		/// </summary>
		private static int s_iNextID = 1;

		private int m_ID;
		public List<BelneLin.Swift.Conditions.SwiftCondition> SwiftConditions = new List<BelneLin.Swift.Conditions.SwiftCondition>();
		public List<BelneLin.Swift.Functions.SwiftFun> SwiftFuns = new List<BelneLin.Swift.Functions.SwiftFun>();

		public SwiftHandler()
		{ }

		public SwiftHandler(int id)
		{ 
			ID = id;
		}

		/// <summary>
		/// Zero means unassigned, and the first read takes the next counter value. Setting an ID
		/// pushes the counter past it, so after setting 7 the next automatic ID is at least 8.
		/// </summary>
		[XmlAttribute(AttributeName = "id")]
		public int ID 
		{
			get
			{
				if (m_ID == 0)
				{
					m_ID = s_iNextID++; 
				}
				return m_ID;
			}
			set
			{
				m_ID = value;
				if (s_iNextID <= m_ID) s_iNextID = m_ID + 1;
			}
		}

		/// <summary>
		/// Conditions alone do not count; a handler needs at least one function.
		/// </summary>
		public bool Include()
		{ 
			if (SwiftFuns.Count == 0) return false;
			return true;
		}

		/// <summary>
		/// Each condition is told whether it is the last one. With no conditions a single zero byte
		/// is written instead, and every function's parameters follow.
		/// </summary>
		protected void RenderParameters(Stream stream)
		{
			if (SwiftConditions.Count > 0)
			{
				for (int condition = 0; condition < SwiftConditions.Count; condition++)
				{
					SwiftConditions[condition].RenderParameters(stream, condition == SwiftConditions.Count - 1); 
				}
			}
			else
			{
				stream.WriteByte(0);
			}
			foreach (BelneLin.Swift.Functions.SwiftFun fun in SwiftFuns)
			{
				fun.RenderParameters(stream);
			}
		}

		/// <summary>
		/// Frames one handler as a standalone message with type byte 0x13, using the same lead byte
		/// and CRC placement as ToMessage.
		/// </summary>
		[Obsolete("This feature will be disabled in devices.")]
		public byte[] ToExecute()
		{
			MemoryStream stream = new MemoryStream();
			stream.WriteByte(0x70);
			stream.WriteByte(0);
			stream.WriteByte(0);
			stream.WriteByte(0x13);

			RenderParameters(stream); 

			byte[] bytes = stream.ToArray();
			uint crc16 = Formatter.calc_crc16(bytes, 3, bytes.Length - 3);
			Formatter.WriteLeUInt16(bytes, 1, (ushort)crc16);
			return bytes;
		}

		/// <summary>
		/// Places the rendered handler at memoffset and advances it by the pages used.
		/// </summary>
		protected override MemBlock ToMemBlock(ref int memoffset)
		{
			MemoryStream stream = new MemoryStream();
			RenderParameters(stream);

			MemBlock block = new MemBlock(stream.ToArray(), memoffset); 
			memoffset += block.PageCount;

			return block;
		}

		/// <summary>
		/// Stops at the first failing condition, then at the first failing function.
		/// </summary>
		public override bool Validate(SwiftConfig cfg)
		{
			foreach (BelneLin.Swift.Conditions.SwiftCondition condition in SwiftConditions)
			{
				if (!condition.Validate(cfg)) return false; 
			}
			foreach (BelneLin.Swift.Functions.SwiftFun fun in SwiftFuns)
			{
				if (!fun.Validate(cfg)) return false;
			}
			return true;
		}
	}
	public class SwiftMultiTask : SwiftConfigObj
	{
		private static int s_iNextID = 1;

		private int m_ID;
		public List<MultiTaskStep> MultiTaskSteps = new List<MultiTaskStep>();

		public SwiftMultiTask()
		{ }

		/// <summary>
		/// Unlike the ID setter, this leaves the shared counter unchanged.
		/// </summary>
		public SwiftMultiTask(int id)
		{ 
			m_ID = id;
		}

		[XmlAttribute(AttributeName = "id")]
		public int ID 
		{
			get
			{
				if (m_ID == 0)
				{
					m_ID = s_iNextID++; 
				}
				return m_ID;
			}
			set
			{
				m_ID = value;
				if (s_iNextID <= m_ID) 
				{
					s_iNextID = m_ID + 1;
				}
			}
		}


		/// <summary>
		/// Returns null; layout goes through the ToMemBlocks override.
		/// </summary>
		protected override MemBlock ToMemBlock(ref int memoffset)
		{
			return null;
		}

		/// <summary>
		/// Lays out a table block at memoffset followed by the blocks of every handler. The table
		/// reserves one page, which is why end starts at memoffset + 1. It holds four mask bytes,
		/// one per handler kind, where bit i marks step i, then one byte per present handler giving
		/// its page distance from the table. Handlers are visited kind by kind (stop, timeout,
		/// open, close) and by step within a kind, which is also the order of their distance bytes.
		/// </summary>
		public override void ToMemBlocks(List<MemBlock> blocks, ref int memoffset)
		{
			int end = memoffset + 1;
			MemBlock block0 = new MemBlock(null, memoffset); 
			MemoryStream block0stream = new MemoryStream(64);
			blocks.Add(block0);


			byte stopTask = 0, taskTimeOut = 0, openStep = 0, closeStep = 0; 
			// Skips the four mask bytes, which are filled in after the loops; MemoryStream
			// zero-fills the gap until then.
			block0stream.Seek(4, SeekOrigin.Begin);

			for (int i = 0; i < MultiTaskSteps.Count; i++)
			{
				if (MultiTaskSteps[i].StopTaskHandler != null)
				{
					// Example: if steps 0 and 2 have stop handlers, stopTask becomes 5, and the
					// first handler starts right after the table, so its distance byte is 1.
					stopTask |= (byte)(1 << i); 
					block0stream.WriteByte((byte)(end - memoffset));
					MultiTaskSteps[i].StopTaskHandler.ToMemBlocks(blocks, ref end);
				}
			}

			for (int i = 0; i < MultiTaskSteps.Count; i++)
			{
				if (MultiTaskSteps[i].TaskTimeOutHandler != null)
				{
					taskTimeOut |= (byte)(1 << i); 
					block0stream.WriteByte((byte)(end - memoffset));
					MultiTaskSteps[i].TaskTimeOutHandler.ToMemBlocks(blocks, ref end);
				}
			}

			for (int i = 0; i < MultiTaskSteps.Count; i++)
			{
				if (MultiTaskSteps[i].OpenStepHandler != null)
				{
					openStep |= (byte)(1 << i); 
					block0stream.WriteByte((byte)(end - memoffset));
					MultiTaskSteps[i].OpenStepHandler.ToMemBlocks(blocks, ref end);
				}
			}

			for (int i = 0; i < MultiTaskSteps.Count; i++)
			{
				if (MultiTaskSteps[i].CloseStepHandler != null)
				{
					closeStep |= (byte)(1 << i); 
					block0stream.WriteByte((byte)(end - memoffset));
					MultiTaskSteps[i].CloseStepHandler.ToMemBlocks(blocks, ref end);
				}
			}

			// Data is taken only after every distance byte is written; the masks then overwrite
			// the reserved bytes.
			block0.Data = block0stream.ToArray();
			block0.Data[0] = stopTask;
			block0.Data[1] = taskTimeOut;
			block0.Data[2] = openStep;
			block0.Data[3] = closeStep;

			// Moves the caller's offset past the table and all handler blocks.
			memoffset = end;
		}

		public override bool Validate(SwiftConfig cfg)
		{
			// At most eight steps, so each step's bit fits in the byte masks.
			if (MultiTaskSteps.Count > 8) return false;

			foreach (MultiTaskStep step in MultiTaskSteps)
			{
				if (!step.Validate(cfg)) return false;
			}
			return true;
		}

	}

	public class MultiTaskStep
	{
		public enum MultiTaskHandler : uint
		{
			StopTask = 0,
			TaskTimeOut,
			OpenStep,
			CloseStep,
		}

		/// <summary>
		/// Any handler may be null, meaning that event has none; layout and validation skip null
		/// handlers.
		/// </summary>
		public SwiftHandler StopTaskHandler;
		public SwiftHandler TaskTimeOutHandler;
		public SwiftHandler OpenStepHandler;
		public SwiftHandler CloseStepHandler;

		public bool Validate(SwiftConfig cfg)
		{
			if (StopTaskHandler != null && !StopTaskHandler.Validate(cfg)) return false;
			if (TaskTimeOutHandler != null && !TaskTimeOutHandler.Validate(cfg)) return false;
			if (OpenStepHandler != null && !OpenStepHandler.Validate(cfg)) return false;
			if (CloseStepHandler != null && !CloseStepHandler.Validate(cfg)) return false;
			return true;

		}
	}
	public class SwiftRegion : SwiftConfigObj
	{
		private static int s_iNextID = 1;

		private int m_ID;
		[XmlAttribute(AttributeName = "id")]
		public int ID 
		{
			get
			{
				if (m_ID == 0)
				{
					m_ID = s_iNextID++; 
				}
				return m_ID;
			}
			set
			{
				m_ID = value;
				if (s_iNextID <= m_ID) s_iNextID = m_ID + 1;
			}
		}
		public string Alias = "Region";
		public List<GeoPoint> GeoPoints = new List<GeoPoint>();

		public SwiftRegion()
		{

		}

		/// <summary>
		/// Copies only the points, as new GeoPoint objects; ID and Alias are not copied, so the
		/// copy gets a fresh ID on its first read and the default alias.
		/// </summary>
		public SwiftRegion(SwiftRegion region)
		{
			// copy constructor
			foreach (GeoPoint gp in region.GeoPoints)
			{
				GeoPoints.Add(new GeoPoint(gp));
			}
		}

		public SwiftRegion(int id)
		{ 
			m_ID = id;
		}


		/// <summary>
		/// Encodes a polygon: the first point absolute, each later point as a delta from the one
		/// before, every value shifted right by 8 bits before packing. With two or fewer points
		/// nothing is written. Example: Lon(1.0) = 11930464 is written as 46603.
		/// </summary>
		public void Render(Stream stream)
		{
			if (GeoPoints.Count > 2)
			{
				int prevX = Lon(GeoPoints[0].Longitude);
				int prevY = Lat(GeoPoints[0].Latitude);
				Formatter.PackS32var(stream, prevX >> 8);
				Formatter.PackS32var(stream, prevY >> 8);
				for (int i = 1; i < GeoPoints.Count; i++)
				{
					int x = Lon(GeoPoints[i].Longitude);
					int y = Lat(GeoPoints[i].Latitude);
					Formatter.PackS32var(stream, (x - prevX) >> 8);
					Formatter.PackS32var(stream, (y - prevY) >> 8);
					prevX = x;
					prevY = y;
				}
			}
		}

		/// <summary>
		/// Sign-magnitude, not two's complement: the magnitude is scaled and bit 31 is set for
		/// negative values.
		/// </summary>
		private static int Lat(double l)
		{
			const double transform_const = 23860929.422222222; // 2^31/90
			uint result;
			if (l >=0)
			{
				result = (uint)(l * transform_const);
			}
			else
			{
				result = (uint)(-l * transform_const);
				result |= 0x80000000;
			}
			return (int)result;
		}

		private static int Lon(double l)
		{
			const double transform_const = 11930464.711111111111111111111111; // 2^31/180
			return (int)(l * transform_const);
		}

		/// <summary>
		/// Packs UTC fields into bit ranges: years since 1984 from bit 26, month from bit 22, day
		/// from 17, hour from 12, minute from 6, second in the low six bits. MinValue maps to 0 and
		/// MaxValue to all ones.
		/// </summary>
		private static uint DateTimeToInt(GALVETIX.Time.DateTimeEx infoTime)
		{
			if (infoTime == GALVETIX.Time.DateTimeEx.MinValue) return 0;
			if (infoTime == GALVETIX.Time.DateTimeEx.MaxValue) return 0xffffffff;
			return (uint)((infoTime.UtcDateTime.Year - 1984) << 26) +
				   (uint)((infoTime.UtcDateTime.Month) << 22) +
				   (uint)((infoTime.UtcDateTime.Day) << 17) +
				   (uint)((infoTime.UtcDateTime.Hour) << 12) +
				   (uint)((infoTime.UtcDateTime.Minute) << 6) +
				   (uint)((infoTime.UtcDateTime.Second));
		}

		/// <summary>
		/// Fixed layout: four lead bytes, the packed time, one marker byte, big-endian latitude and
		/// longitude, and four trailing bytes. Byte 1 is then overwritten with the total length
		/// minus two, here 21 − 2 = 19.
		/// </summary>
		public static byte[] GpsToRadio(GeoPoint point, GALVETIX.Time.DateTimeEx infoTime)
		{
			MemoryStream stream = new MemoryStream();
			stream.WriteByte(0x0D);
			stream.WriteByte(0x00);
			stream.WriteByte(0x34);
			stream.WriteByte(0x00);

			Formatter.WriteBeUInt32(stream, DateTimeToInt(infoTime));
			stream.WriteByte(0x51);
			Formatter.WriteBeUInt32(stream, (uint)Lat(point.Latitude)); 
			Formatter.WriteBeUInt32(stream, (uint)Lon(point.Longitude)); 
			stream.WriteByte(0x00);
			stream.WriteByte(0x00);
			stream.WriteByte(0x65);
			stream.WriteByte(0x01);

			byte[] bytes = stream.ToArray();
			bytes[1] = (byte)(bytes.Length - 2);
			return bytes;
		}	

		/// <summary>
		/// One lead byte, then time, latitude and longitude as big-endian 32-bit values, 13 bytes
		/// in all.
		/// </summary>
		public static byte[] GpsToSerial(GeoPoint point, GALVETIX.Time.DateTimeEx infoTime)
		{
			MemoryStream stream = new MemoryStream();
			stream.WriteByte(0xEE);

			Formatter.WriteBeUInt32(stream, DateTimeToInt(infoTime));
			Formatter.WriteBeUInt32(stream, (uint)Lat(point.Latitude)); 
			Formatter.WriteBeUInt32(stream, (uint)Lon(point.Longitude)); 

			return stream.ToArray();
		}	

		/// <summary>
		/// Fewer than three points gives no block, the same rule Validate applies.
		/// </summary>
		protected override MemBlock ToMemBlock(ref int memoffset)
		{
			if (GeoPoints.Count < 3)
			{
				return null;
			}

			MemoryStream stream = new MemoryStream();
			Render(stream);

			MemBlock block = new MemBlock(stream.ToArray(), memoffset); 
			memoffset += block.PageCount;

			return block;
		}

		public override bool Validate(SwiftConfig cfg) 
		{
			return GeoPoints.Count >= 3;
		}
	
	}

	public class GeoPoint
	{
		public GeoPoint()
		{ 
			this.set(0.0, 0.0);
		}

		public GeoPoint(double latitude, double longitude)
		{ 
			this.set(latitude, longitude);
		}

		public GeoPoint(GeoPoint geoPoint)
		{ 
			this.set(geoPoint.m_latitude, geoPoint.m_longitude);
		}

		private double m_longitude;
		public double Longitude
		{
			get { return m_longitude; }
			set { m_longitude = value; }
		}

		private double m_latitude;
		public double Latitude
		{
			get { return m_latitude; }
			set { m_latitude = value; }
		}

		/// <summary>
		/// Only the constructors call this; the Latitude and Longitude setters store values without
		/// clamping.
		/// </summary>
		private void set(double latitude, double longitude)
		{
			m_latitude = NormalizeLatitude(latitude);
			m_longitude = NormalizeLongitude(longitude);
		}

		/// <summary>
		/// True only for exactly 0,0, which is what the default constructor produces.
		/// </summary>
		public bool IsEmpty
		{
			get { return ((m_latitude == 0) && (m_longitude == 0)); }
		}


		public override string ToString()
		{
			return string.Format("{0} {1}", m_latitude, m_longitude);
		}

		/// <summary>
		/// Clamps to ±85, so 88 becomes 85.
		/// </summary>
		public static double NormalizeLatitude(double latitude)
		{
			return latitude > 85 ? 85 : (latitude < -85 ? -85 : latitude);
		}

		/// <summary>
		/// Values beyond ±180 are replaced by 180 − value or −180 − value: 190 becomes −10 and −190
		/// becomes 10.
		/// </summary>
		public static double NormalizeLongitude(double longitude)
		{
			if (longitude > 180)
			{
				return 180 - longitude;
			}
			if (longitude < -180)
			{
				return -180 - longitude;
			}
			return longitude;
		}

		/// <summary>
		/// Compares both fields as exact doubles; any argument that is not a GeoPoint falls back to
		/// reference equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is GeoPoint)
			{
				return m_latitude == (obj as GeoPoint).m_latitude && m_longitude == (obj as GeoPoint).m_longitude;
			}
			return base.Equals(obj);
		}

		/// <summary>
		/// Puts the latitude hash in the upper 32 bits and the longitude hash in the lower 32, then
		/// hashes the 64-bit value, so swapped coordinates usually hash differently.
		/// </summary>
		public override int GetHashCode()
		{
			ulong latitude = (uint)m_latitude.GetHashCode();
			ulong longitude = (uint)m_longitude.GetHashCode();

			return ((latitude << 32) | longitude).GetHashCode();
		}
	}
}
