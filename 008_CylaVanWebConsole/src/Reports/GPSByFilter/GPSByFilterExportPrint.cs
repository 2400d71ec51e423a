/*
 * Prints and exports GPS records as a landscape A4 table, with one row per record under a column
 * header band kept with the first detail row. The constructor binds each detail cell to a record
 * field by name. SetReportDataSource prepares the data: it adds computed columns to the first
 * recordset, attaches report_UnboundData to fill them, converts speeds and sets the record list as
 * the data source. report_UnboundData formats the coordinates and altitude, builds the map link,
 * and stamps every row with the time that SetReportDataSource stores in
 * m_reportGenerationFinished. The bound names lat, lon, alt, link, reportDate and reportTime exist
 * only after SetReportDataSource has added them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using BelneLin.Logic.Utils;
using GALVETIX.Time;

namespace CylaVan.WebConsole.Reports.GPSByFilter
{
	public class GPSByFilterExportPrint : DevExpress.XtraReports.UI.XtraReport, IReportCustomSource
	{
		private DevExpress.XtraReports.UI.DetailBand Detail;
		private DevExpress.XtraReports.UI.XRTable m_tabHeader;
		private DevExpress.XtraReports.UI.XRTableRow m_rowHeader;
		private DevExpress.XtraReports.UI.XRTable m_tabDetail;
		private DevExpress.XtraReports.UI.XRTableRow m_rowDetail;
		private DevExpress.XtraReports.UI.XRControlStyle Style1;
		private DevExpress.XtraReports.UI.XRTableCell m_colLat;
		private DevExpress.XtraReports.UI.XRTableCell m_colAccuracy;
		private DevExpress.XtraReports.UI.XRTableCell m_colSpeedTitle;
		private DevExpress.XtraReports.UI.XRTableCell m_fldLat;
		private DevExpress.XtraReports.UI.XRTableCell m_fldRad;
		private DevExpress.XtraReports.UI.XRTableCell m_fldSpd;
		private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader;
		private DevExpress.XtraReports.UI.XRTableCell m_fldOpen;
		private DevExpress.XtraReports.UI.XRTableCell m_colOpen;
		private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
		private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;	

		private DevExpress.XtraReports.UI.XRTableCell m_colAltitude;
		private DevExpress.XtraReports.UI.XRTableCell m_fldAlt;
		private DevExpress.XtraReports.UI.FormattingRule formattingRule1;
		private DevExpress.XtraReports.UI.XRTableCell m_fldRadioName;
		private DevExpress.XtraReports.UI.XRTableCell m_fldDescription;
		private DevExpress.XtraReports.UI.XRTableCell m_colRadio;
		private DevExpress.XtraReports.UI.XRTableCell m_colDescription;
        private XRTableCell m_fldReportDate;
        private XRTableCell m_fldReportTime;
        private XRTableCell m_colReportDate;
        private XRTableCell m_colReportTime;

        private XRTableCell m_fldPlateNumber;
        private XRTableCell m_colPlateNumber;
        private XRTableCell m_fldDeviceDescription;
        private XRTableCell m_colDeviceDescription;
        private XRTableCell m_fldDate;
        private XRTableCell m_fldTime;
        private XRTableCell m_colDate;
        private XRTableCell m_colTime;
        private XRTableCell m_fldLon;
        private XRTableCell m_colLon;
        private System.ComponentModel.IContainer components = null;

		#region Report functions

		/// <summary>
		/// Set once per SetReportDataSource call, so every row shows the same generation date and
		/// time. It stays MinValue until that call.
		/// </summary>
		DateTimeEx m_reportGenerationFinished = DateTimeEx.MinValue;

		public GPSByFilterExportPrint()
		{
			InitializeComponent();

            // The same date field feeds two cells: {0:d} gives the short date and {0:T} the long
            // time, both in the current culture.
            this.m_fldDate.DataBindings.Add("Text", null, "date", "{0:d}");
            this.m_fldTime.DataBindings.Add("Text", null, "date", "{0:T}");
			this.m_fldLat.DataBindings.Add("Text", null, "lat");
            this.m_fldLon.DataBindings.Add("Text", null, "lon");            
            this.m_fldAlt.DataBindings.Add("Text", null, "alt");
            // Radius is rounded to a whole number (12.6 shows as 13) and speed to one decimal
            // (45.27 shows as 45.3).
            this.m_fldRad.DataBindings.Add("Text", null, "radius", "{0:0}");
			this.m_fldSpd.DataBindings.Add("Text", null, "speed", "{0:0.0}");
			// The link cell binds NavigateUrl, not Text, so it keeps its fixed designer text and
			// opens the computed URL with the _blank target.
			this.m_fldOpen.DataBindings.Add("NavigateUrl", null, "link");
			this.m_fldDescription.DataBindings.Add("Text", null, "description");
            this.m_fldReportDate.DataBindings.Add("Text", null, "reportDate");
            this.m_fldReportTime.DataBindings.Add("Text", null, "reportTime");
            this.m_fldPlateNumber.DataBindings.Add("Text", null, "plate");
            this.m_fldDeviceDescription.DataBindings.Add("Text", null, "deviceDescription");  
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Style1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.m_tabDetail = new DevExpress.XtraReports.UI.XRTable();
            this.m_rowDetail = new DevExpress.XtraReports.UI.XRTableRow();
            this.m_fldReportDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldReportTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldRadioName = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldPlateNumber = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldDeviceDescription = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldLat = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldAlt = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldRad = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldSpd = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldDescription = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldOpen = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_tabHeader = new DevExpress.XtraReports.UI.XRTable();
            this.m_rowHeader = new DevExpress.XtraReports.UI.XRTableRow();
            this.m_colReportDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colReportTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colRadio = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colPlateNumber = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colDeviceDescription = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colLat = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colAltitude = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colAccuracy = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colSpeedTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colDescription = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colOpen = new DevExpress.XtraReports.UI.XRTableCell();
            this.GroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.formattingRule1 = new DevExpress.XtraReports.UI.FormattingRule();
            this.m_colLon = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldLon = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Style1
            // 
            this.Style1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(239)))), ((int)(((byte)(254)))));
            this.Style1.Name = "Style1";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.m_tabDetail});
            this.Detail.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Detail.HeightF = 25F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // m_tabDetail
            // 
            this.m_tabDetail.BorderColor = System.Drawing.Color.White;
            this.m_tabDetail.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.m_tabDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.m_tabDetail.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.m_tabDetail.Name = "m_tabDetail";
            this.m_tabDetail.OddStyleName = "Style1";
            this.m_tabDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_tabDetail.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.m_rowDetail});
            this.m_tabDetail.SizeF = new System.Drawing.SizeF(1039F, 25F);
            this.m_tabDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // m_rowDetail
            // 
            this.m_rowDetail.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.m_fldReportDate,
            this.m_fldReportTime,
            this.m_fldRadioName,
            this.m_fldPlateNumber,
            this.m_fldDeviceDescription,
            this.m_fldDate,
            this.m_fldTime,
            this.m_fldLat,
            this.m_fldLon,
            this.m_fldAlt,
            this.m_fldRad,
            this.m_fldSpd,
            this.m_fldDescription,
            this.m_fldOpen});
            this.m_rowDetail.Name = "m_rowDetail";
            this.m_rowDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_rowDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.m_rowDetail.Weight = 0.5D;
            // 
            // m_fldReportDate
            // 
            this.m_fldReportDate.Name = "m_fldReportDate";
            this.m_fldReportDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldReportDate.StylePriority.UsePadding = false;
            this.m_fldReportDate.StylePriority.UseTextAlignment = false;
            this.m_fldReportDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldReportDate.Weight = 0.08050612116797035D;
            // 
            // m_fldReportTime
            // 
            this.m_fldReportTime.Name = "m_fldReportTime";
            this.m_fldReportTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldReportTime.StylePriority.UsePadding = false;
            this.m_fldReportTime.StylePriority.UseTextAlignment = false;
            this.m_fldReportTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldReportTime.Weight = 0.06682110896753454D;
            // 
            // m_fldRadioName
            // 
            this.m_fldRadioName.Name = "m_fldRadioName";
            this.m_fldRadioName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldRadioName.StylePriority.UsePadding = false;
            this.m_fldRadioName.StylePriority.UseTextAlignment = false;
            this.m_fldRadioName.Text = "[name]";
            this.m_fldRadioName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldRadioName.Weight = 0.09624639837498819D;
            // 
            // m_fldPlateNumber
            // 
            this.m_fldPlateNumber.Name = "m_fldPlateNumber";
            this.m_fldPlateNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldPlateNumber.StylePriority.UsePadding = false;
            this.m_fldPlateNumber.StylePriority.UseTextAlignment = false;
            this.m_fldPlateNumber.Text = "[plate]";
            this.m_fldPlateNumber.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldPlateNumber.Weight = 0.06982875700605244D;
            // 
            // m_fldDeviceDescription
            // 
            this.m_fldDeviceDescription.Name = "m_fldDeviceDescription";
            this.m_fldDeviceDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldDeviceDescription.StylePriority.UsePadding = false;
            this.m_fldDeviceDescription.StylePriority.UseTextAlignment = false;
            this.m_fldDeviceDescription.Text = "[deviceDescription]";
            this.m_fldDeviceDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldDeviceDescription.Weight = 0.05812873021062573D;
            // 
            // m_fldDate
            // 
            this.m_fldDate.Name = "m_fldDate";
            this.m_fldDate.StylePriority.UseTextAlignment = false;
            this.m_fldDate.Text = "[date]";
            this.m_fldDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldDate.Weight = 0.08277195637019147D;
            // 
            // m_fldTime
            // 
            this.m_fldTime.Name = "m_fldTime";
            this.m_fldTime.StylePriority.UseTextAlignment = false;
            this.m_fldTime.Text = "[date]";
            this.m_fldTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldTime.Weight = 0.06225938559525765D;
            // 
            // m_fldLat
            // 
            this.m_fldLat.Multiline = true;
            this.m_fldLat.Name = "m_fldLat";
            this.m_fldLat.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldLat.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldLat.Weight = 0.07251567098272456D;
            // 
            // m_fldAlt
            // 
            this.m_fldAlt.Name = "m_fldAlt";
            this.m_fldAlt.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldAlt.StylePriority.UsePadding = false;
            this.m_fldAlt.StylePriority.UseTextAlignment = false;
            this.m_fldAlt.Text = "[altitude]";
            this.m_fldAlt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldAlt.Weight = 0.06925678200672754D;
            // 
            // m_fldRad
            // 
            this.m_fldRad.Name = "m_fldRad";
            this.m_fldRad.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldRad.Text = "[radius]";
            this.m_fldRad.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldRad.Weight = 0.07781688905211434D;
            // 
            // m_fldSpd
            // 
            this.m_fldSpd.Name = "m_fldSpd";
            this.m_fldSpd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldSpd.Text = "[speed]";
            this.m_fldSpd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldSpd.Weight = 0.06354517732744633D;
            // 
            // m_fldDescription
            // 
            this.m_fldDescription.Name = "m_fldDescription";
            this.m_fldDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldDescription.StylePriority.UsePadding = false;
            this.m_fldDescription.StylePriority.UseTextAlignment = false;
            this.m_fldDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldDescription.Weight = 0.05812873021062573D;
            // 
            // m_fldOpen
            // 
            this.m_fldOpen.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Underline);
            this.m_fldOpen.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.m_fldOpen.Name = "m_fldOpen";
            this.m_fldOpen.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldOpen.StylePriority.UseFont = false;
            this.m_fldOpen.StylePriority.UseForeColor = false;
            this.m_fldOpen.StylePriority.UsePadding = false;
            this.m_fldOpen.StylePriority.UseTextAlignment = false;
            this.m_fldOpen.Target = "_blank";
            this.m_fldOpen.Text = "on map";
            this.m_fldOpen.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_fldOpen.Weight = 0.0606352582626266D;
            // 
            // m_tabHeader
            // 
            this.m_tabHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(182)))), ((int)(((byte)(224)))));
            this.m_tabHeader.BorderColor = System.Drawing.Color.White;
            this.m_tabHeader.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.m_tabHeader.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.m_tabHeader.ForeColor = System.Drawing.Color.White;
            this.m_tabHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.00001F);
            this.m_tabHeader.Name = "m_tabHeader";
            this.m_tabHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_tabHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.m_rowHeader});
            this.m_tabHeader.SizeF = new System.Drawing.SizeF(1039F, 46F);
            this.m_tabHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // m_rowHeader
            // 
            this.m_rowHeader.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.m_colReportDate,
            this.m_colReportTime,
            this.m_colRadio,
            this.m_colPlateNumber,
            this.m_colDeviceDescription,
            this.m_colDate,
            this.m_colTime,
            this.m_colLat,
            this.m_colLon,
            this.m_colAltitude,
            this.m_colAccuracy,
            this.m_colSpeedTitle,
            this.m_colDescription,
            this.m_colOpen});
            this.m_rowHeader.KeepTogether = false;
            this.m_rowHeader.Name = "m_rowHeader";
            this.m_rowHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_rowHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.m_rowHeader.Weight = 1.0222222222222221D;
            // 
            // m_colReportDate
            // 
            this.m_colReportDate.Name = "m_colReportDate";
            this.m_colReportDate.StylePriority.UseTextAlignment = false;
            this.m_colReportDate.Text = "Report Date";
            this.m_colReportDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colReportDate.Weight = 0.11949406930891936D;
            // 
            // m_colReportTime
            // 
            this.m_colReportTime.Name = "m_colReportTime";
            this.m_colReportTime.StylePriority.UseTextAlignment = false;
            this.m_colReportTime.Text = "Report Time";
            this.m_colReportTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colReportTime.Weight = 0.09918162417523002D;
            // 
            // m_colRadio
            // 
            this.m_colRadio.Name = "m_colRadio";
            this.m_colRadio.StylePriority.UseTextAlignment = false;
            this.m_colRadio.Text = "Radio";
            this.m_colRadio.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colRadio.Weight = 0.14285711383605632D;
            // 
            // m_colPlateNumber
            // 
            this.m_colPlateNumber.Name = "m_colPlateNumber";
            this.m_colPlateNumber.StylePriority.UseTextAlignment = false;
            this.m_colPlateNumber.Text = "Plate Number";
            this.m_colPlateNumber.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colPlateNumber.Weight = 0.1036457603599289D;
            // 
            // m_colDeviceDescription
            // 
            this.m_colDeviceDescription.Name = "m_colDeviceDescription";
            this.m_colDeviceDescription.StylePriority.UseTextAlignment = false;
            this.m_colDeviceDescription.Text = "Description";
            this.m_colDeviceDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colDeviceDescription.Weight = 0.086279713103424D;
            // 
            // m_colDate
            // 
            this.m_colDate.Name = "m_colDate";
            this.m_colDate.StylePriority.UseTextAlignment = false;
            this.m_colDate.Text = "Date";
            this.m_colDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colDate.Weight = 0.12285712234478437D;
            // 
            // m_colTime
            // 
            this.m_colTime.Name = "m_colTime";
            this.m_colTime.StylePriority.UseTextAlignment = false;
            this.m_colTime.Text = "Time";
            this.m_colTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colTime.Weight = 0.09241085172686685D;
            // 
            // m_colLat
            // 
            this.m_colLat.Multiline = true;
            this.m_colLat.Name = "m_colLat";
            this.m_colLat.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_colLat.Text = "Latitude";
            this.m_colLat.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colLat.Weight = 0.1076339870358256D;
            // 
            // m_colAltitude
            // 
            this.m_colAltitude.Name = "m_colAltitude";
            this.m_colAltitude.StylePriority.UseTextAlignment = false;
            this.m_colAltitude.Text = "Altitude (meters)";
            this.m_colAltitude.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colAltitude.Weight = 0.1027969564034446D;
            // 
            // m_colAccuracy
            // 
            this.m_colAccuracy.Multiline = true;
            this.m_colAccuracy.Name = "m_colAccuracy";
            this.m_colAccuracy.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_colAccuracy.Text = "Accuracy (meter)";
            this.m_colAccuracy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colAccuracy.Weight = 0.11550247414912826D;
            // 
            // m_colSpeedTitle
            // 
            this.m_colSpeedTitle.Multiline = true;
            this.m_colSpeedTitle.Name = "m_colSpeedTitle";
            this.m_colSpeedTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_colSpeedTitle.Text = "Speed";
            this.m_colSpeedTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colSpeedTitle.Weight = 0.09431900805769422D;
            // 
            // m_colDescription
            // 
            this.m_colDescription.Name = "m_colDescription";
            this.m_colDescription.StylePriority.UseTextAlignment = false;
            this.m_colDescription.Text = "Area";
            this.m_colDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colDescription.Weight = 0.086279713103424D;
            // 
            // m_colOpen
            // 
            this.m_colOpen.Name = "m_colOpen";
            this.m_colOpen.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_colOpen.StylePriority.UsePadding = false;
            this.m_colOpen.StylePriority.UseTextAlignment = false;
            this.m_colOpen.Text = "Open";
            this.m_colOpen.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colOpen.Weight = 0.09000004289718946D;
            // 
            // GroupHeader
            // 
            this.GroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.m_tabHeader});
            this.GroupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader.HeightF = 56.00001F;
            this.GroupHeader.KeepTogether = true;
            this.GroupHeader.Name = "GroupHeader";
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.HeightF = 60F;
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.HeightF = 60F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // formattingRule1
            // 
            this.formattingRule1.Name = "formattingRule1";
            // 
            // m_colLon
            // 
            this.m_colLon.Name = "m_colLon";
            this.m_colLon.StylePriority.UseTextAlignment = false;
            this.m_colLon.Text = "Longitude";
            this.m_colLon.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colLon.Weight = 0.1210270162045573D;
            // 
            // m_fldLon
            // 
            this.m_fldLon.Name = "m_fldLon";
            this.m_fldLon.StylePriority.UseTextAlignment = false;
            this.m_fldLon.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldLon.Weight = 0.08153903446511447D;
            // 
            // GPSByFilterExportPrint
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.GroupHeader,
            this.topMarginBand1,
            this.bottomMarginBand1});
            this.DetailPrintCountOnEmptyDataSource = 0;
            this.ExportOptions.Csv.EncodingType = DevExpress.XtraPrinting.EncodingType.UTF8;
            this.ExportOptions.Image.Format = System.Drawing.Imaging.ImageFormat.Jpeg;
            this.ExportOptions.Text.EncodingType = DevExpress.XtraPrinting.EncodingType.UTF8;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.formattingRule1});
            this.Margins = new System.Drawing.Printing.Margins(60, 60, 60, 60);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4Rotated;
            this.SnapGridSize = 4.166667F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.Style1});
            this.Version = "10.2";
            ((System.ComponentModel.ISupportInitialize)(this.m_tabDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion

		public IndividualServerManager ClientManager { get; set; }

		public void SetReportDataSource(CylaVan.Objects.Reporting.ReportBase report)
		{
			// With no recordsets the method returns before setting the data source or the
			// generation time, so both keep their earlier values.
			if (report.Recordsets.Count == 0)
				return;

			m_reportGenerationFinished = DateTimeEx.Now;

			((BelneLin.Reporting.ReportRecordset)report.Recordsets[0]).UnboundColumns.Add(
				new BelneLin.Reporting.ReportDataColumn("link", BelneLin.Reporting.ReportColumnTypes.String));

			((BelneLin.Reporting.ReportRecordset)report.Recordsets[0]).UnboundColumns.Add(
				new BelneLin.Reporting.ReportDataColumn("lat", BelneLin.Reporting.ReportColumnTypes.String));

            ((BelneLin.Reporting.ReportRecordset)report.Recordsets[0]).UnboundColumns.Add(
                new BelneLin.Reporting.ReportDataColumn("lon", BelneLin.Reporting.ReportColumnTypes.String));   

            ((BelneLin.Reporting.ReportRecordset)report.Recordsets[0]).UnboundColumns.Add(
				new BelneLin.Reporting.ReportDataColumn("alt", BelneLin.Reporting.ReportColumnTypes.String));

            ((BelneLin.Reporting.ReportRecordset)report.Recordsets[0]).UnboundColumns.Add(
                new BelneLin.Reporting.ReportDataColumn("reportDate", BelneLin.Reporting.ReportColumnTypes.String));

            ((BelneLin.Reporting.ReportRecordset)report.Recordsets[0]).UnboundColumns.Add(
                new BelneLin.Reporting.ReportDataColumn("reportTime", BelneLin.Reporting.ReportColumnTypes.String));

			// The handler is attached before GetSingleReportRecords is called. It receives a
			// record and a column name and fills in the value for that column.
			report.UnboundData += new BelneLin.Reporting.ReportRecordsetUnboundDataEventHandler(report_UnboundData);

			ArrayList list = report.GetSingleReportRecords();

			foreach (BelneLin.Reporting.ReportDataRecord record in list)
				record["speed"] = UnitConverter.Speed_MetricToCurrent(Convert.ToDouble(record["speed"]));

			this.DataSource = list;

            // With zero records the header is hidden too. Because
            // DetailPrintCountOnEmptyDataSource is 0, no detail rows print either, so an empty
            // report shows no table.
            this.GroupHeader.Visible = list.Count > 0;
		}

		void report_UnboundData(object sender, BelneLin.Reporting.ReportRecordsetUnboundDataEventArgs args)
		{
			// Coordinate columns are filled only when both latitude and longitude are present.
			// Otherwise link, lat, lon and alt keep whatever value args already had, while the
			// report date and time below are still set.
			if (args.Record["latitude"] != null && args.Record["longitude"] != null)
			{
				double lat = (double)args.Record["latitude"];
				double lon = (double)args.Record["longitude"];
				// The as-cast yields null when altitude is missing or is not a double, and the alt
				// column is then left unset.
				var alt = args.Record["altitude"] as double?;

				if (args.ColumnName == "link")
				{
					try
					{
						// Both coordinates are first turned into invariant-culture strings, so the
						// URL always uses a point as the decimal separator. Any exception leaves
						// an empty link.
						args.Value = string.Format("http://maps.google.com/maps?q={0:0.0000000},{1:0.0000000}", lat.ToString(CultureInfo.InvariantCulture), lon.ToString(CultureInfo.InvariantCulture));
					}
					catch
					{
						args.Value = string.Empty;
					}
				}
				else if (args.ColumnName == "lat")
				{
					// Six decimals with a point separator; for example, 12.3456789 becomes
					// 12.345679.
					args.Value = lat.ToString("0.000000", CultureInfo.InvariantCulture);
				}
				else if (args.ColumnName == "lon")
				{
					args.Value = lon.ToString("0.000000", CultureInfo.InvariantCulture);
				}
				else if (args.ColumnName == "alt")
				{
					if (alt.HasValue)
						args.Value = UnitConverter.FormatAltitude(alt.Value);
				}
			}

		    // Every row gets the same stamp from m_reportGenerationFinished, formatted with d for
		    // the date and T for the time, whatever the record holds.
		    if (args.ColumnName == "reportDate")
		    {
		        args.Value = m_reportGenerationFinished.ToString("d");
		    }
            else if (args.ColumnName == "reportTime")
            {
                args.Value = m_reportGenerationFinished.ToString("T");
            }
		}
	}
}
