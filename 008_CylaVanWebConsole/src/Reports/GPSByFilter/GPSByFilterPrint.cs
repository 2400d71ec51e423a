/*
 * Prints GPS position records as a DevExpress report, grouped by the "name" and "device_id"
 * fields, with a detail table of time, coordinates, altitude, accuracy, speed, direction, a map
 * link and a description. The constructor binds each detail cell to a record field.
 * SetReportDataSource sets the title and subtitle and registers three unbound columns ("link",
 * "coord", "alt"). It hooks report_UnboundData to compute those columns from latitude, longitude
 * and altitude, converts each record's speed in place, and then assigns the records as the
 * DataSource.
 */
namespace CylaVan.WebConsole.Reports.GPSByFilter
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Collections;
    using System.Globalization;
    using System.Web;
    using DevExpress.XtraReports.UI;
    using BelneLin.Reporting;
    using CylaVan.Objects.Reporting;
    using BelneLin.Logic.Utils;

    /// <summary>
    /// Summary description for GPSByFilterPrint.
    /// </summary>
    public class GPSByFilterPrint : DevExpress.XtraReports.UI.XtraReport, IReportCustomSource
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRLabel m_lblReportName;
        private DevExpress.XtraReports.UI.XRLabel m_picLogo;
        private DevExpress.XtraReports.UI.XRTable m_tabHeader;
        private DevExpress.XtraReports.UI.XRTableRow m_rowHeader;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRLine m_lineHeader;
        private DevExpress.XtraReports.UI.XRLine m_lineFooter;
        /// <summary>
        /// Holds two rows per record: the data row, and a second row with the description under the
        /// first six columns. The odd-row style shades alternate records.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable m_tabDetail;
        private DevExpress.XtraReports.UI.XRTableRow m_rowDetail;
        private DevExpress.XtraReports.UI.XRTableCell m_fldDate;
        private DevExpress.XtraReports.UI.XRPageInfo m_lblDateInfo;
        private DevExpress.XtraReports.UI.XRControlStyle Style1;
        private DevExpress.XtraReports.UI.XRLabel m_lblSubTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell m_colSpeedTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell m_fldCoord;
        private DevExpress.XtraReports.UI.XRTableCell m_fldRad;
        private DevExpress.XtraReports.UI.XRTableCell m_fldDir;
        private DevExpress.XtraReports.UI.XRTableCell m_fldSpd;
        /// <summary>
        /// Sorts and groups ascending by name, then device_id. WithFirstDetail keeps the header on
        /// the same page as the group's first row.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader;
        private DevExpress.XtraReports.UI.XRLabel m_lblRadioName;
        private DevExpress.XtraReports.UI.XRLabel m_boxRadioName;
        private DevExpress.XtraReports.UI.XRTableCell m_fldOpen;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell m_fldDescription;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell m_fldAlt;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public GPSByFilterPrint()
        {
            //
            // Required for Designer support.
            //
            InitializeComponent();
			
            // A null data source makes each binding resolve against the report's DataSource.
            // Radius and direction print with no decimals, and speed prints with one (12.34 gives
            // "12.3"). The link cell binds only NavigateUrl, so its visible text stays "on map".
            m_fldDate.DataBindings.Add("Text", null, "date", "{0:G}" );
            m_fldCoord.DataBindings.Add("Text", null, "coord");
            m_fldAlt.DataBindings.Add("Text", null, "alt");
            m_fldRad.DataBindings.Add("Text", null, "radius", "{0:0}" );
            m_fldSpd.DataBindings.Add("Text", null, "speed", "{0:0.0}" );
            m_fldDir.DataBindings.Add("Text", null, "direction", "{0:0}" );
            m_fldOpen.DataBindings.Add("NavigateUrl", null, "link");
            m_fldDescription.DataBindings.Add("Text", null, "description");
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container is disposed only on an explicit Dispose, not from a finalizer path.
            if( disposing )
            {
                if ( components != null ) 
                {
                    components.Dispose();
                }
            }

            base.Dispose (disposing);
        }

		#region Auto generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Style1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.m_tabDetail = new DevExpress.XtraReports.UI.XRTable();
            this.m_rowDetail = new DevExpress.XtraReports.UI.XRTableRow();
            this.m_fldDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldCoord = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldAlt = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldRad = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldSpd = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldDir = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldOpen = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.m_fldDescription = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.m_lblSubTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.m_picLogo = new DevExpress.XtraReports.UI.XRLabel();
            this.m_lblReportName = new DevExpress.XtraReports.UI.XRLabel();
            this.m_lineHeader = new DevExpress.XtraReports.UI.XRLine();
            this.m_tabHeader = new DevExpress.XtraReports.UI.XRTable();
            this.m_rowHeader = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colSpeedTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.m_lblDateInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            this.m_lineFooter = new DevExpress.XtraReports.UI.XRLine();
            this.GroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.m_boxRadioName = new DevExpress.XtraReports.UI.XRLabel();
            this.m_lblRadioName = new DevExpress.XtraReports.UI.XRLabel();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Style1
            // 
            this.Style1.BackColor = System.Drawing.Color.FromArgb(219, 239, 254);
            this.Style1.Name = "Style1";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.m_tabDetail});
            this.Detail.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Detail.HeightF = 50F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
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
            this.m_rowDetail,
            this.xrTableRow1});
            this.m_tabDetail.SizeF = new System.Drawing.SizeF(700F, 50F);
            this.m_tabDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // m_rowDetail
            // 
            this.m_rowDetail.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.m_fldDate,
            this.m_fldCoord,
            this.m_fldAlt,
            this.m_fldRad,
            this.m_fldSpd,
            this.m_fldDir,
            this.m_fldOpen});
            this.m_rowDetail.Name = "m_rowDetail";
            this.m_rowDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_rowDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.m_rowDetail.Weight = 0.5;
            // 
            // m_fldDate
            // 
            this.m_fldDate.CanShrink = true;
            this.m_fldDate.Name = "m_fldDate";
            this.m_fldDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldDate.Text = "[date]";
            this.m_fldDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldDate.Weight = 0.16;
            // 
            // m_fldCoord
            // 
            this.m_fldCoord.Multiline = true;
            this.m_fldCoord.Name = "m_fldCoord";
            this.m_fldCoord.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldCoord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldCoord.Weight = 0.2714285768781389;
            // 
            // m_fldAlt
            // 
            this.m_fldAlt.Name = "m_fldAlt";
            this.m_fldAlt.StylePriority.UseTextAlignment = false;
            this.m_fldAlt.Text = "[altitude]";
            this.m_fldAlt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldAlt.Weight = 0.10857142312186106;
            // 
            // m_fldRad
            // 
            this.m_fldRad.Name = "m_fldRad";
            this.m_fldRad.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldRad.Text = "[radius]";
            this.m_fldRad.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldRad.Weight = 0.12;
            // 
            // m_fldSpd
            // 
            this.m_fldSpd.Name = "m_fldSpd";
            this.m_fldSpd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldSpd.Text = "[speed]";
            this.m_fldSpd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldSpd.Weight = 0.11857142857142858;
            // 
            // m_fldDir
            // 
            this.m_fldDir.Name = "m_fldDir";
            this.m_fldDir.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldDir.Text = "[direction]";
            this.m_fldDir.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldDir.Weight = 0.11285714285714285;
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
            this.m_fldOpen.Weight = 0.10857142857142857;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.m_fldDescription,
            this.xrTableCell8});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 0.5;
            // 
            // m_fldDescription
            // 
            this.m_fldDescription.CanShrink = true;
            this.m_fldDescription.Name = "m_fldDescription";
            this.m_fldDescription.Text = "m_fldDescription";
            this.m_fldDescription.Weight = 0.8914285714285715;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.CanShrink = true;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.Weight = 0.1085714285714286;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.m_lblSubTitle,
            this.m_picLogo,
            this.m_lblReportName});
            this.PageHeader.HeightF = 52F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // m_lblSubTitle
            // 
            this.m_lblSubTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 29F);
            this.m_lblSubTitle.Multiline = true;
            this.m_lblSubTitle.Name = "m_lblSubTitle";
            this.m_lblSubTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblSubTitle.SizeF = new System.Drawing.SizeF(579F, 23F);
            this.m_lblSubTitle.Text = "m_lblSubTitle";
            this.m_lblSubTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // m_picLogo
            // 
            this.m_picLogo.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.m_picLogo.LocationFloat = new DevExpress.Utils.PointFloat(583F, 0F);
            this.m_picLogo.Multiline = true;
            this.m_picLogo.Name = "m_picLogo";
            this.m_picLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_picLogo.SizeF = new System.Drawing.SizeF(117F, 29F);
            this.m_picLogo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // m_lblReportName
            // 
            this.m_lblReportName.CanShrink = true;
            this.m_lblReportName.Font = new System.Drawing.Font("Arial", 18F);
            this.m_lblReportName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.m_lblReportName.Name = "m_lblReportName";
            this.m_lblReportName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblReportName.SizeF = new System.Drawing.SizeF(579F, 29F);
            this.m_lblReportName.Text = "Title";
            this.m_lblReportName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // m_lineHeader
            // 
            this.m_lineHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(182)))), ((int)(((byte)(224)))));
            this.m_lineHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.m_lineHeader.Name = "m_lineHeader";
            this.m_lineHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_lineHeader.SizeF = new System.Drawing.SizeF(700F, 8F);
            // 
            // m_tabHeader
            // 
            this.m_tabHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(182)))), ((int)(((byte)(224)))));
            this.m_tabHeader.BorderColor = System.Drawing.Color.White;
            this.m_tabHeader.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            this.m_tabHeader.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.m_tabHeader.ForeColor = System.Drawing.Color.White;
            this.m_tabHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 42F);
            this.m_tabHeader.Name = "m_tabHeader";
            this.m_tabHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_tabHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.m_rowHeader});
            this.m_tabHeader.SizeF = new System.Drawing.SizeF(700F, 45F);
            this.m_tabHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // m_rowHeader
            // 
            this.m_rowHeader.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell4,
            this.xrTableCell2,
            this.xrTableCell6,
            this.m_colSpeedTitle,
            this.xrTableCell7,
            this.xrTableCell5});
            this.m_rowHeader.Name = "m_rowHeader";
            this.m_rowHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_rowHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.m_rowHeader.Weight = 1;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.CanShrink = true;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell1.Text = "Date";
            this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell1.Weight = 0.16;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Multiline = true;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell4.Text = "Coordinates";
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell4.Weight = 0.27142857142857146;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "Altitude (meters)";
            this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell2.Weight = 0.1085714285714286;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Multiline = true;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell6.Text = "Accuracy(meter)";
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell6.Weight = 0.11999999999999998;
            // 
            // m_colSpeedTitle
            // 
            this.m_colSpeedTitle.Multiline = true;
            this.m_colSpeedTitle.Name = "m_colSpeedTitle";
            this.m_colSpeedTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_colSpeedTitle.Text = "Speed";
            this.m_colSpeedTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colSpeedTitle.Weight = 0.11857142857142858;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Multiline = true;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell7.Text = "Direction";
            this.xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell7.Weight = 0.11285714285714285;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell5.StylePriority.UsePadding = false;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Text = "Open";
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell5.Weight = 0.10857142857142857;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.m_lblDateInfo,
            this.m_lineFooter});
            this.PageFooter.HeightF = 43F;
            this.PageFooter.Name = "PageFooter";
            this.PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // m_lblDateInfo
            // 
            this.m_lblDateInfo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 17F);
            this.m_lblDateInfo.Name = "m_lblDateInfo";
            this.m_lblDateInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblDateInfo.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.m_lblDateInfo.SizeF = new System.Drawing.SizeF(192F, 25F);
            this.m_lblDateInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.m_lblDateInfo.TextFormatString = "{0:G}";
            // 
            // m_lineFooter
            // 
            this.m_lineFooter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(182)))), ((int)(((byte)(224)))));
            this.m_lineFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.m_lineFooter.Name = "m_lineFooter";
            this.m_lineFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_lineFooter.SizeF = new System.Drawing.SizeF(700F, 8F);
            // 
            // GroupHeader
            // 
            this.GroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.m_boxRadioName,
            this.m_lblRadioName,
            this.m_lineHeader,
            this.m_tabHeader});
            this.GroupHeader.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("name", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("device_id", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.GroupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader.HeightF = 87F;
            this.GroupHeader.KeepTogether = true;
            this.GroupHeader.Name = "GroupHeader";
            // 
            // m_boxRadioName
            // 
            this.m_boxRadioName.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.m_boxRadioName.LocationFloat = new DevExpress.Utils.PointFloat(48.08334F, 21F);
            this.m_boxRadioName.Name = "m_boxRadioName";
            this.m_boxRadioName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_boxRadioName.SizeF = new System.Drawing.SizeF(604F, 20F);
            this.m_boxRadioName.StylePriority.UseFont = false;
            this.m_boxRadioName.Text = "[name]";
            // 
            // m_lblRadioName
            // 
            this.m_lblRadioName.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.m_lblRadioName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 21F);
            this.m_lblRadioName.Name = "m_lblRadioName";
            this.m_lblRadioName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblRadioName.SizeF = new System.Drawing.SizeF(48.08334F, 20F);
            this.m_lblRadioName.StylePriority.UseFont = false;
            this.m_lblRadioName.Text = "Radio:";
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
            // GPSByFilterPrint
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.PageFooter,
            this.GroupHeader,
            this.topMarginBand1,
            this.bottomMarginBand1});
            this.ExportOptions.Csv.EncodingType = DevExpress.XtraPrinting.EncodingType.UTF8;
            this.ExportOptions.Html.Title = "";
            this.ExportOptions.Image.Format = System.Drawing.Imaging.ImageFormat.Jpeg;
            this.ExportOptions.Mht.Title = "";
            this.ExportOptions.Text.EncodingType = DevExpress.XtraPrinting.EncodingType.UTF8;
            this.Margins = new System.Drawing.Printing.Margins(60, 60, 60, 60);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportPrintOptions.DetailCountOnEmptyDataSource = 0;
            this.SnapGridSize = 4.166667F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.Style1});
            this.Version = "19.2";
            ((System.ComponentModel.ISupportInitialize)(this.m_tabDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
	
		#endregion

        #region IReportCustomSource Members

        public IndividualServerManager ClientManager { get; set; }

        public void SetReportDataSource(ReportBase report)
        {
            // With no recordsets the method returns at once. The designer placeholders "Title" and
            // "m_lblSubTitle" then remain, and no DataSource is set.
            if (report.Recordsets.Count == 0)
            {
                return;
            }
            m_lblReportName.Text = report.Name;
            // The name is already set when this cast runs, so a report of another type throws
            // InvalidCastException after changing the title.
            GPSByFilterReport typedReport = (GPSByFilterReport) report;

            // An end date equal to DateTimeEx.MinValue is shown as the current time, using the
            // short "g" date/time format.
            m_lblSubTitle.Text = string.Format("from {0:g} to {1:g}", typedReport.DateBeg, typedReport.DateEnd == GALVETIX.Time.DateTimeEx.MinValue
                ? GALVETIX.Time.DateTimeEx.Now
                : typedReport.DateEnd);

            // These column names match the constructor's bindings for the map link, coordinate and
            // altitude cells. report_UnboundData supplies their values, and it is attached before
            // the records are fetched.
            report.Recordsets[0].UnboundColumns.Add(new ReportDataColumn("link", ReportColumnTypes.String));
            report.Recordsets[0].UnboundColumns.Add(new ReportDataColumn("coord", ReportColumnTypes.String));
            report.Recordsets[0].UnboundColumns.Add(new ReportDataColumn("alt", ReportColumnTypes.String));
            report.UnboundData += report_UnboundData;

            ArrayList records = report.GetSingleReportRecords();

            foreach (ReportDataRecord record in records)
            {
                record["speed"] = UnitConverter.Speed_MetricToCurrent(Convert.ToDouble(record["speed"]));
            }

            DataSource = records;

            // Hides the group header when there are no records. DetailCountOnEmptyDataSource of 0
            // also prints no empty detail rows.
            GroupHeader.Visible = records.Count > 0;
        }

        /// <summary>
        /// Fills one unbound column per call, chosen by args.ColumnName. If latitude or longitude
        /// is null, or the column is not handled, args.Value is left untouched.
        /// </summary>
        private void report_UnboundData(object sender, ReportRecordsetUnboundDataEventArgs args)
        {
            if ((args.Record["latitude"] != null) &&
                (args.Record["longitude"] != null))
            {
                // These casts unbox, so latitude and longitude must each hold a boxed double here;
                // altitude is printed only when it holds one (a missing value is null or DBNull).
                double latitude = (double)args.Record["latitude"];
                double longitude = (double)args.Record["longitude"];
                object altitude = args.Record["altitude"];

                if (args.ColumnName == "link")
                {
                    try
                    {
                        // Invariant culture keeps a dot as the decimal separator on any server
                        // culture. For example, latitude 48.5 and longitude 2.25 yield
                        // q=48.5,2.25.
                        args.Value = string.Format("http://maps.google.com/maps?q={0:0.0000000},{1:0.0000000}",
                            latitude.ToString(CultureInfo.InvariantCulture),
                            longitude.ToString(CultureInfo.InvariantCulture));
                    }
                    catch
                    {
                        // Any exception while building the URL leaves the link empty instead of
                        // failing the report.
                        args.Value = string.Empty;
                    }
                }
                else if (args.ColumnName == "coord")
                {
                    // The coordinate cell is multiline, so the line breaks from this formatter
                    // show as separate lines.
                    args.Value = UnitConverter.GetFullGPSFormatWithNewLines(latitude, longitude);
                }
                else if (args.ColumnName == "alt" && altitude is double)
                {
                    // Altitude is formatted only when it is a double. Otherwise "alt" keeps
                    // whatever value it already had.
                    args.Value = UnitConverter.FormatAltitude((double) altitude);
                }
            }
        }

        #endregion
    }
}
