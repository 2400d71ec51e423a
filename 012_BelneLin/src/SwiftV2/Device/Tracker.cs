/*
 * Models a tracker's full configuration block: base device data, then NRF, RS232, tracker, GSM and
 * GSM SMS sections, then a 32-bit little-endian checksum. The byte constructor parses the sections
 * in that order and throws when the stored checksum differs from calc_crc16 over the preceding
 * bytes; RenderParameters writes the same order and appends a freshly computed checksum. ToString
 * and SetDefault pass through to each section.
 */
using System;
using System.IO;
using System.Text;
using BelneLin.Common;
using BelneLin.Swift;
using BelneLin.Swift.Data;
using BelneLin.SwiftV2.Device.Properties;

namespace BelneLin.SwiftV2.Device
{
	/// <summary>
	/// Скоростной трекер
	/// </summary>
	public class Tracker : BaseTrackerDevice, ISetDefault
	{
		#region Properties

		public NrfConfig NrfConfig { get; set; }
		public GsmConfig GsmConfig { get; set; }
		public GsmSmsConfig GsmSmsConfig { get; set; }
		public RS232Config RS232Config { get; set; }
		public TrackerParams TrackerParams { get; set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// NrfConfig and GsmSmsConfig are not created here, so they must be assigned before
		/// RenderParameters, ToString or SetDefault are called.
		/// </summary>
		public Tracker()
		{
			m_iVerInfo = 620756993;
			TrackerParams = new TrackerParams()
			{
				ReportParams = new BelneLin.SwiftV2.Messages.GetSet.ReportParams(),
				OutputPioState = SwiftOutputPins.OutputHighZ,
				PioParams = new BelneLin.SwiftV2.Messages.GetSet.PioParams()
			};
			RS232Config = new RS232Config();
			GsmConfig = new GsmConfig();
		}

		public Tracker(byte[] data, int offset)
			: base(data, offset)
		{
			// Kept before the 8-byte skip, so those skipped bytes are inside the checksummed
			// range.
			int iCRCOffset = offset;
			offset += 8; //выравнивание до 4
			NrfConfig = new NrfConfig(data, ref offset);
			RS232Config = new RS232Config(data, ref offset);
			TrackerParams = new TrackerParams(data, ref offset);
			GsmConfig = new GsmConfig(data, ref offset);
			GsmSmsConfig = new GsmSmsConfig(data, ref offset);
			// The length excludes the 4-byte checksum just read, so the CRC covers everything from
			// the start offset up to it.
			if (Formatter.ReadLeUInt32(data, ref offset) != Formatter.calc_crc16(data, iCRCOffset, offset - iCRCOffset - 4))
			{
				throw new ArgumentOutOfRangeException("TrackerCRC");
			}
		}

		#endregion Constructors

		#region Conll members

		public override void RenderParameters(System.IO.Stream stream)
		{
			// Sections go to a buffer first so the checksum can be computed over all written bytes
			// before anything reaches the target stream.
			MemoryStream ooMSParams = new MemoryStream();
			base.RenderParameters(ooMSParams);
			NrfConfig.RenderParameters(ooMSParams);
			RS232Config.RenderParameters(ooMSParams);
			TrackerParams.RenderParameters(ooMSParams);
			GsmConfig.RenderParameters(ooMSParams);
			GsmSmsConfig.RenderParameters(ooMSParams);
			// The CRC is written as a 4-byte little-endian value, matching the ReadLeUInt32 in the
			// byte constructor.
			ConverterBinaryLE.WriteInt32(ooMSParams, (int)Formatter.calc_crc16(ooMSParams));
			ooMSParams.WriteTo(stream);
		}

		public override string ToString()
		{
			StringBuilder strbldRes = new StringBuilder();
			strbldRes.AppendLine(base.ToString());
			strbldRes.AppendLine(NrfConfig.ToString());
			strbldRes.AppendLine(GsmConfig.ToString());
			strbldRes.AppendLine(GsmSmsConfig.ToString());
			strbldRes.AppendLine(RS232Config.ToString());
			strbldRes.AppendLine(TrackerParams.ToString());
			return strbldRes.ToString();
		}

		#endregion Conll members

		#region ISetDefault

		/// <summary>
		/// A null mask is passed unchanged to every section's SetDefault.
		/// </summary>
		public void SetDefault(Enum mask = null)
		{
			NrfConfig.SetDefault(mask);
			GsmConfig.SetDefault(mask);
			GsmSmsConfig.SetDefault(mask);
			RS232Config.SetDefault(mask);
			TrackerParams.SetDefault(mask);
		}

		#endregion ISetDefault
	}
}
