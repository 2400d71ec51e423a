/*
 * Builds a landscape A4 table report of GPS trace records, with a column header band and one
 * detail row per record. SetReportDataSource must run first: it stamps the generation time, adds
 * two unbound columns that report_UnboundData fills from that stamp, merges the records of every
 * recordset into one list, converts distances to the current unit and binds the list. As each row
 * is reached, GPSTracePrint_DataSourceRowChanged fills the action, time, distance and coordinate
 * cells by hand, according to whether the record belongs to the "DATA" or the "STATES" recordset.
 * setOnMap writes the coordinates and a map link.
 */
using CylaVan.Objects.Reporting;
using BelneLin.Logic.Utils;
using BelneLin.Objects;
using BelneLin.Reporting;
using GALVETIX.Time;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using System.Drawing.Imaging;

namespace CylaVan.WebConsole.Reports.GPSTraceDetail
{
	public class GPSTraceDetailExportPrint : DevExpress.XtraReports.UI.XtraReport, IReportCustomSource
	{
	    // IServerManager that should be used by the report, when it needs
	    // to read data from the server. We don't want to create 
	    // separate connections, because they were slowing down handling
	    // requests tremendously, so we use the same manager that our clients
	    // use.
		public IndividualServerManager ClientManager { get; set; }

        private DevExpress.XtraReports.UI.XRControlStyle Style1;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private XRTable m_tabHeader;
        private XRTableRow m_rowHeader;
        private XRTableCell m_lblAction;
        private XRTable m_tabDetail;
        private XRTableRow m_rowDetail;
        private XRTableCell m_fldReportTime;
        private XRTableCell m_lblDateBeg;
        private XRTableCell m_lblDateEnd;
        private XRTableCell m_lblDeltaTime;
        private XRTableCell m_lblDeltaLocation;
        private XRTableCell m_fldEndDate;
        private XRTableCell m_fldEndTime;
        private XRTableCell m_fldDeltaLocation;
        private XRTableCell m_fldDeltaTime;
        private GroupHeaderBand GroupHeader;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRTableCell m_colLat;
        private XRTableCell m_fldLat;
        private XRTableCell m_fldOpen;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableCell m_colBeginDate;
        private XRTableCell xrTableCell5;
        private XRTableCell m_fldReportDate;
        private XRTableCell m_fldAction;
        private XRTableCell m_fldBeginDate;
        private XRTableCell m_fldBeginTime;
        private XRTableCell m_fldRadio;
        private XRTableCell m_fldPlate;
        private XRTableCell m_fldDescription;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell13;
        private XRTableCell m_fldLon;
        private XRTableCell m_colLon;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Records of all recordsets, appended in recordset order. It stays null until
        /// SetReportDataSource runs, and the row handler checks for that.
        /// </summary>
        private ArrayList m_data;
        /// <summary>
        /// Running sums of delta_time for Drive and Stop rows, added in the row handler and set
        /// back to zero in SetReportDataSource.
        /// </summary>
        private TimeSpan m_totalDriveTime;
        private TimeSpan m_totalStopTime;
        /// <summary>
        /// Taken once per data source, so the report date and time columns show the same value on
        /// every row.
        /// </summary>
        private DateTimeEx m_reportGenerationFinished;
		public GPSTraceDetailExportPrint()
		{
			//
			// Required for designer support
			//
			InitializeComponent();
            // Begin and end timestamps are each split over two cells: "d" gives the short date and
            // "T" the long time. For DATA rows the row handler later writes both end cells itself.
            m_fldEndDate.DataBindings.Add("Text", null, "date_end", "{0:d}");
            m_fldEndTime.DataBindings.Add("Text", null, "date_end", "{0:T}");
            m_fldBeginDate.DataBindings.Add("Text", null, "date_beg", "{0:d}");
            m_fldBeginTime.DataBindings.Add("Text", null, "date_beg", "{0:T}");
            // The distance is shown with three decimals, so 12.3456 prints as 12.346.
            m_fldDeltaLocation.DataBindings.Add("Text", null, "delta_location", "{0:0.000}");
            m_fldReportDate.DataBindings.Add("Text", null, "reportDate");
            m_fldReportTime.DataBindings.Add("Text", null, "reportTime");
		}

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Custom code

        #region Designer generated code

        /// <summary>
        /// Rows are sorted by date_beg ascending, and odd rows take Style1's background. Because
        /// the group header is joined with the first detail row, the column headings are not
        /// printed alone at the foot of a page.
        /// </summary>
        private void InitializeComponent()
        {
            this.Style1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.m_tabDetail = new DevExpress.XtraReports.UI.XRTable();
            this.m_rowDetail = new DevExpress.XtraReports.UI.XRTableRow();
            this.m_fldReportDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldReportTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldAction = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldBeginDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldBeginTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldEndDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldEndTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldRadio = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldPlate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldDescription = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldDeltaTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldDeltaLocation = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldLat = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldOpen = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_tabHeader = new DevExpress.XtraReports.UI.XRTable();
            this.m_rowHeader = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_lblAction = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colBeginDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_lblDateBeg = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_lblDateEnd = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_lblDeltaTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_lblDeltaLocation = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colLat = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.GroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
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
            this.Detail.KeepTogether = true;
            this.Detail.KeepTogetherWithDetailReports = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("date_beg", XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // m_tabDetail
            // 
            this.m_tabDetail.BorderColor = System.Drawing.Color.White;
            this.m_tabDetail.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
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
            this.m_fldAction,
            this.m_fldBeginDate,
            this.m_fldBeginTime,
            this.m_fldEndDate,
            this.m_fldEndTime,
            this.m_fldRadio,
            this.m_fldPlate,
            this.m_fldDescription,
            this.m_fldDeltaTime,
            this.m_fldDeltaLocation,
            this.m_fldLat,
            this.m_fldLon,
            this.m_fldOpen});
            this.m_rowDetail.Name = "m_rowDetail";
            this.m_rowDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_rowDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.m_rowDetail.Weight = 1;
            // 
            // m_fldReportDate
            // 
            this.m_fldReportDate.Name = "m_fldReportDate";
            this.m_fldReportDate.StylePriority.UseTextAlignment = false;
            this.m_fldReportDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldReportDate.Weight = 0.076997096034039086D;
            // 
            // m_fldReportTime
            // 
            this.m_fldReportTime.CanShrink = true;
            this.m_fldReportTime.Name = "m_fldReportTime";
            this.m_fldReportTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldReportTime.StylePriority.UseTextAlignment = false;
            this.m_fldReportTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldReportTime.Weight = 0.062560175079173639D;
            // 
            // m_fldAction
            // 
            this.m_fldAction.Name = "m_fldAction";
            this.m_fldAction.StylePriority.UseTextAlignment = false;
            this.m_fldAction.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldAction.Weight = 0.06239972281747747D;
            // 
            // m_fldBeginDate
            // 
            this.m_fldBeginDate.Name = "m_fldBeginDate";
            this.m_fldBeginDate.StylePriority.UseTextAlignment = false;
            this.m_fldBeginDate.Text = "[date_beg]";
            this.m_fldBeginDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldBeginDate.Weight = 0.080405776287295458D;
            // 
            // m_fldBeginTime
            // 
            this.m_fldBeginTime.Name = "m_fldBeginTime";
            this.m_fldBeginTime.StylePriority.UseTextAlignment = false;
            this.m_fldBeginTime.Text = "[date_beg]";
            this.m_fldBeginTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldBeginTime.Weight = 0.058349388350192117D;
            // 
            // m_fldEndDate
            // 
            this.m_fldEndDate.Name = "m_fldEndDate";
            this.m_fldEndDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldEndDate.Text = "[date_end]";
            this.m_fldEndDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldEndDate.Weight = 0.073387842848395016D;
            // 
            // m_fldEndTime
            // 
            this.m_fldEndTime.Name = "m_fldEndTime";
            this.m_fldEndTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldEndTime.Text = "[date_end]";
            this.m_fldEndTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldEndTime.Weight = 0.058950972350545517D;
            // 
            // m_fldRadio
            // 
            this.m_fldRadio.Name = "m_fldRadio";
            this.m_fldRadio.StylePriority.UseTextAlignment = false;
            this.m_fldRadio.Text = "[name]";
            this.m_fldRadio.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldRadio.Weight = 0.054940598371283606D;
            // 
            // m_fldPlate
            // 
            this.m_fldPlate.Name = "m_fldPlate";
            this.m_fldPlate.StylePriority.UseTextAlignment = false;
            this.m_fldPlate.Text = "[plate]";
            this.m_fldPlate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldPlate.Weight = 0.059953492415192268D;
            // 
            // m_fldDescription
            // 
            this.m_fldDescription.Name = "m_fldDescription";
            this.m_fldDescription.StylePriority.UseTextAlignment = false;
            this.m_fldDescription.Text = "[deviceDescription]";
            this.m_fldDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldDescription.Weight = 0.059953492415192268D;
            // 
            // m_fldDeltaTime
            // 
            this.m_fldDeltaTime.Name = "m_fldDeltaTime";
            this.m_fldDeltaTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldDeltaTime.StylePriority.UseTextAlignment = false;
            this.m_fldDeltaTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.m_fldDeltaTime.Weight = 0.067573085907120857D;
            // 
            // m_fldDeltaLocation
            // 
            this.m_fldDeltaLocation.Name = "m_fldDeltaLocation";
            this.m_fldDeltaLocation.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldDeltaLocation.StylePriority.UseTextAlignment = false;
            this.m_fldDeltaLocation.Text = "[delta_location]";
            this.m_fldDeltaLocation.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.m_fldDeltaLocation.Weight = 0.090190865999072602D;
            // 
            // m_fldLat
            // 
            this.m_fldLat.Multiline = true;
            this.m_fldLat.Name = "m_fldLat";
            this.m_fldLat.StylePriority.UseTextAlignment = false;
            this.m_fldLat.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldLat.Weight = 0.072184792296620595D;
            // 
            // m_fldOpen
            // 
            this.m_fldOpen.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Underline);
            this.m_fldOpen.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.m_fldOpen.Name = "m_fldOpen";
            this.m_fldOpen.StylePriority.UseFont = false;
            this.m_fldOpen.StylePriority.UseForeColor = false;
            this.m_fldOpen.StylePriority.UseTextAlignment = false;
            this.m_fldOpen.Target = "_blank";
            this.m_fldOpen.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_fldOpen.Weight = 0.04495538698173072D;
            // 
            // m_tabHeader
            // 
            this.m_tabHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(182)))), ((int)(((byte)(224)))));
            this.m_tabHeader.BorderColor = System.Drawing.Color.White;
            this.m_tabHeader.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            this.m_tabHeader.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.m_tabHeader.ForeColor = System.Drawing.Color.White;
            this.m_tabHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.00001F);
            this.m_tabHeader.Name = "m_tabHeader";
            this.m_tabHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_tabHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.m_rowHeader});
            this.m_tabHeader.SizeF = new System.Drawing.SizeF(1039F, 45F);
            this.m_tabHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // m_rowHeader
            // 
            this.m_rowHeader.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell2,
            this.xrTableCell3,
            this.m_lblAction,
            this.m_colBeginDate,
            this.m_lblDateBeg,
            this.xrTableCell5,
            this.m_lblDateEnd,
            this.xrTableCell12,
            this.xrTableCell11,
            this.xrTableCell13,
            this.m_lblDeltaTime,
            this.m_lblDeltaLocation,
            this.m_colLat,
            this.m_colLon,
            this.xrTableCell4});
            this.m_rowHeader.Name = "m_rowHeader";
            this.m_rowHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_rowHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.m_rowHeader.Weight = 1;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "Report Date";
            this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell2.Weight = 0.11026800689160488D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Text = "Report Time";
            this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell3.Weight = 0.089592754434550165D;
            // 
            // m_lblAction
            // 
            this.m_lblAction.CanShrink = true;
            this.m_lblAction.Name = "m_lblAction";
            this.m_lblAction.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblAction.Text = "Action";
            this.m_lblAction.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_lblAction.Weight = 0.08936300138535516D;
            // 
            // m_colBeginDate
            // 
            this.m_colBeginDate.Name = "m_colBeginDate";
            this.m_colBeginDate.StylePriority.UseTextAlignment = false;
            this.m_colBeginDate.Text = "Begin Date";
            this.m_colBeginDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colBeginDate.Weight = 0.11514959932271322D;
            // 
            // m_lblDateBeg
            // 
            this.m_lblDateBeg.Multiline = true;
            this.m_lblDateBeg.Name = "m_lblDateBeg";
            this.m_lblDateBeg.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblDateBeg.Text = "Begin Time";
            this.m_lblDateBeg.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_lblDateBeg.Weight = 0.083562551129377869D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Text = "End Date";
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell5.Weight = 0.10509910224172513D;
            // 
            // m_lblDateEnd
            // 
            this.m_lblDateEnd.Multiline = true;
            this.m_lblDateEnd.Name = "m_lblDateEnd";
            this.m_lblDateEnd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblDateEnd.Text = "End Time";
            this.m_lblDateEnd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_lblDateEnd.Weight = 0.084423888935008339D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.Text = "Radio";
            this.xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell12.Weight = 0.078680914499210035D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.Text = "Plate Number";
            this.xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell11.Weight = 0.085859703526797634D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.Text = "Description";
            this.xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell13.Weight = 0.085859703526797634D;
            // 
            // m_lblDeltaTime
            // 
            this.m_lblDeltaTime.Multiline = true;
            this.m_lblDeltaTime.Name = "m_lblDeltaTime";
            this.m_lblDeltaTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblDeltaTime.Text = "Time interval";
            this.m_lblDeltaTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_lblDeltaTime.Weight = 0.096771716562968041D;
            // 
            // m_lblDeltaLocation
            // 
            this.m_lblDeltaLocation.Multiline = true;
            this.m_lblDeltaLocation.Name = "m_lblDeltaLocation";
            this.m_lblDeltaLocation.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblDeltaLocation.Text = "Calculated drive ({0})";
            this.m_lblDeltaLocation.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_lblDeltaLocation.Weight = 0.12916285786327197D;
            // 
            // m_colLat
            // 
            this.m_colLat.Name = "m_colLat";
            this.m_colLat.StylePriority.UseTextAlignment = false;
            this.m_colLat.Text = "Latitude";
            this.m_colLat.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colLat.Weight = 0.10337625355392491D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Text = "Open";
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell4.Weight = 0.06438058937954941D;
            // 
            // GroupHeader
            // 
            this.GroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.m_tabHeader});
            this.GroupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader.HeightF = 55.00001F;
            this.GroupHeader.KeepTogether = true;
            this.GroupHeader.Name = "GroupHeader";
            this.GroupHeader.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupHeader_BeforePrint);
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
            // m_colLon
            // 
            this.m_colLon.Name = "m_colLon";
            this.m_colLon.StylePriority.UseTextAlignment = false;
            this.m_colLon.Text = "Longitude";
            this.m_colLon.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colLon.Weight = 0.11055504783950064D;
            // 
            // m_fldLon
            // 
            this.m_fldLon.Name = "m_fldLon";
            this.m_fldLon.StylePriority.UseTextAlignment = false;
            this.m_fldLon.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldLon.Weight = 0.077197311846668711D;
            // 
            // GPSTraceDetailExportPrint
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.GroupHeader,
            this.topMarginBand1,
            this.bottomMarginBand1});
            this.DetailPrintCountOnEmptyDataSource = 0;
            this.ExportOptions.Html.Title = null;
            this.ExportOptions.Image.Format = ImageFormat.Jpeg;
            this.ExportOptions.Mht.Title = null;
            this.ExportOptions.Xls.SheetName = "Sheet1";
            this.Margins = new System.Drawing.Printing.Margins(60, 60, 60, 60);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4Rotated;
            this.SnapGridSize = 4.166667F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.Style1});
            this.Version = "10.2";
            this.DataSourceRowChanged += new DevExpress.XtraReports.UI.DataSourceRowEventHandler(this.GPSTracePrint_DataSourceRowChanged);
            ((System.ComponentModel.ISupportInitialize)(this.m_tabDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion Designer generated code

        #region Implementation of IReportCustomSource

        /// <summary>
        /// Prepares the report data and resets the totals. It assumes the passed report is a
        /// GPSTraceDetailReport, since the cast would throw otherwise.
        /// </summary>
        public void SetReportDataSource(ReportBase report)
        {
            m_reportGenerationFinished = DateTimeEx.Now;
            GPSTraceDetailReport rep = (GPSTraceDetailReport) report;
            ((ReportRecordset) report.Recordsets[0]).UnboundColumns.Add(new ReportDataColumn(
                "reportDate", ReportColumnTypes.DateTime));
            ((ReportRecordset)report.Recordsets[0]).UnboundColumns.Add(new ReportDataColumn(
                "reportTime", ReportColumnTypes.DateTime));
            report.UnboundData += new ReportRecordsetUnboundDataEventHandler(report_UnboundData);

            m_data = new ArrayList();
            for (int i = 0; i < report.Recordsets.Count; i++)
            {
                m_data.AddRange(report.Recordsets[i].Records);
            }
            
            // The label's "{0}" placeholder is replaced by the unit name. After that the text
            // holds no placeholder, so a later call leaves it unchanged.
            m_lblDeltaLocation.Text = string.Format(m_lblDeltaLocation.Text, UnitConverter.Distance_UnitNameLarge);
            foreach (ReportDataRecord record in m_data)
            {
                // Null and DBNull distances are left as they are.
                if (record["delta_location"] != null && ! (record["delta_location"] is DBNull))
                {
                    // The converted value overwrites the record, so both the binding and the row
                    // handler show the current unit.
                    record["delta_location"] = UnitConverter.Distance_MetricToCurrent(
                        Convert.ToDouble(record["delta_location"]));
                }
            }
            
            DataSource = m_data;
            // With no records the header is hidden, and DetailPrintCountOnEmptyDataSource = 0
            // prints no detail rows either.
            GroupHeader.Visible = m_data.Count > 0;
            m_totalDriveTime = TimeSpan.Zero;
            m_totalStopTime = TimeSpan.Zero;
        }

        #endregion

        /// <summary>
        /// Cell texts set here stay in place for later rows, so each branch clears the cells it
        /// does not fill.
        /// </summary>
        private void GPSTracePrint_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            if (m_data == null)
            {
                m_fldAction.Text = string.Empty;
                return;
            }

            ReportDataRecord record = (ReportDataRecord) this.GetCurrentRow();
            // Overwrites the date_end binding on this cell with the end timestamp in general
            // ("G") format for DATA rows and blanks it for other rows, so the cell's Text is set
            // per row here rather than by the binding.
            m_fldEndDate.Text = record.Recordset.Name == "DATA" ? new DateTimeEx(record["date_end"]).ToString("G") : string.Empty;
            // Both casts need a boxed double in every record, STATES rows included; null or
            // another type throws here.
            double lat = (double) record["latitude"];
            double lon = (double) record["longitude"];

            if (record.Recordset.Name == "DATA")
            {
                m_fldEndTime.Text = new DateTimeEx(record["date_end"]).ToString("G");
                m_fldDeltaTime.Text = formatTimeSpan((TimeSpan) record["delta_time"]);
                switch ((CylaVan.Objects.Reports.ActionTypes) GetCurrentColumnValue("action"))
                {
                    // Stop rows add to the stop total and show their position.
                    case CylaVan.Objects.Reports.ActionTypes.Stop:
                        m_fldAction.Text = "Stop";
                        m_fldDeltaLocation.Text = string.Empty;
                        m_totalStopTime += (TimeSpan) record["delta_time"];
                        setOnMap(lat, lon);
                        break;
                    case CylaVan.Objects.Reports.ActionTypes.Drive:
                        // Drive rows clear the coordinate and link cells, so that values left by
                        // an earlier stop row are not printed again.
                        m_fldAction.Text = "Drive";
                        m_fldDeltaLocation.Text = Convert.ToDouble(record["delta_location"]).ToString("0.000");
                        m_totalDriveTime += (TimeSpan) record["delta_time"];
                        m_fldOpen.Text = string.Empty;
                        m_fldLat.Text = string.Empty;
                        m_fldLon.Text = string.Empty;
                        m_fldOpen.NavigateUrl = string.Empty;
                        break;
                    // Any other action leaves the coordinate cells holding what the previous row
                    // wrote.
                    default:
                        m_fldAction.Text = string.Empty;
                        m_fldOpen.Text = string.Empty;
                        break;
                }
            }
            else if (record.Recordset.Name == "STATES")
            {
                // For STATES rows the action text is the raw value's ToString, and no end time,
                // interval or distance is shown.
                m_fldAction.Text = record["action"].ToString();
                m_fldDeltaTime.Text = string.Empty;
                m_fldEndTime.Text = string.Empty;
                m_fldDeltaLocation.Text = string.Empty;
                setOnMap(lat, lon);
            }
        }

        /// <summary>
        /// A position of exactly 0,0 is treated as no fix: the cells and the link are cleared.
        /// Otherwise six decimals are written in invariant culture, e.g. 45.1234567 becomes
        /// 45.123457.
        /// </summary>
        private void setOnMap(double lat, double lon)
        {
            if (lat == 0 && lon == 0)
            {
                m_fldOpen.Text = string.Empty;
                m_fldLat.Text = string.Empty;
                m_fldLon.Text = string.Empty;
                m_fldOpen.NavigateUrl = string.Empty;
            }
            else
            {
                m_fldLat.Text = lat.ToString("0.000000", CultureInfo.InvariantCulture);
                m_fldLon.Text = lon.ToString("0.000000", CultureInfo.InvariantCulture);
                m_fldOpen.Text = "on map";
                // The arguments are already strings, so the 0.0000000 pattern does not apply; the
                // coordinates in the query come from ToString with Settings.InvariantCulture.
                m_fldOpen.NavigateUrl = string.Format("http://maps.google.com/maps?q={0:0.0000000},{1:0.0000000}", 
                    lat.ToString(Settings.InvariantCulture), lon.ToString(Settings.InvariantCulture));
            }
        }

        /// <summary>
        /// Hours come from the truncated TotalHours, so spans longer than a day keep counting up: 1
        /// day 2 h 5 min 9 s gives 26:05:09.
        /// </summary>
        private string formatTimeSpan(TimeSpan time)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", 
                (int)time.TotalHours, time.Minutes, time.Seconds);
        }

        private void GroupHeader_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
        }

        /// <summary>
        /// Called for each unbound value. reportDate gets the short date and reportTime the long
        /// time, both as strings; other column names are left untouched.
        /// </summary>
        private void report_UnboundData(object sender, ReportRecordsetUnboundDataEventArgs args)
        {
            if (args.ColumnName == "reportDate")
            {
                args.Value = m_reportGenerationFinished.ToString("d");
            }
            else if (args.ColumnName == "reportTime")
            {
                args.Value = m_reportGenerationFinished.ToString("T");
            }
        }

        #endregion Custom code
    }
}
