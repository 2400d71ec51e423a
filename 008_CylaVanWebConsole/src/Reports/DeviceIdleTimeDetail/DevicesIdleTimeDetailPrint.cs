/*
 * Prints an A4 report of idle and drive periods, with one group per device sorted by name and then
 * device_id. SetReportDataSource must run first. It fills the title and subtitle, puts the speed
 * unit into the speed column title, zeroes the totals and binds the record list. During printing,
 * each group header zeroes the two running TimeSpan totals, each detail row fills its cells and
 * adds its times to them, and the group footer prints the sums.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using DevExpress.XtraReports.UI;

using BelneLin.Reporting;
using BelneLin.Logic.Utils;

using CylaVan.Objects.Reporting;

namespace CylaVan.WebConsole.Reports.DeviceIdleTimeDetail
{
	public class DevicesIdleTimeDetailPrint : DevExpress.XtraReports.UI.XtraReport, IReportCustomSource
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
		private DevExpress.XtraReports.UI.XRTable m_tabDetail;
		private DevExpress.XtraReports.UI.XRTableRow m_rowDetail;
		private DevExpress.XtraReports.UI.XRTableCell m_fldDate;
		private DevExpress.XtraReports.UI.XRPageInfo m_lblDateInfo;
		private DevExpress.XtraReports.UI.XRPageInfo m_lblPageInfo;
		private DevExpress.XtraReports.UI.XRControlStyle Style1;
		private DevExpress.XtraReports.UI.XRLabel m_lblSubTitle;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
		private DevExpress.XtraReports.UI.XRTableCell m_colSpeedTitle;
		private DevExpress.XtraReports.UI.XRTableCell m_fldCoord;
		private DevExpress.XtraReports.UI.XRTableCell m_fldSpd;
		private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader;
		private DevExpress.XtraReports.UI.XRLabel m_lblRadioName;
		private DevExpress.XtraReports.UI.XRLabel m_boxRadioName;
		private DevExpress.XtraReports.UI.XRTableCell m_fldOpen;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
		private DevExpress.XtraReports.UI.XRTableCell m_fldDescription;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
		private DevExpress.XtraReports.UI.XRTableCell m_fldIdleTime;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
		private DevExpress.XtraReports.UI.XRTableCell m_fldMoveTime;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
		private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter;
		private DevExpress.XtraReports.UI.XRTable xrTable1;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
		private DevExpress.XtraReports.UI.XRTableCell m_fldTotalCaption;
		private DevExpress.XtraReports.UI.XRTableCell m_fldMoveTimeTotal;
		private DevExpress.XtraReports.UI.XRTableCell m_fldIdleTimeTotal;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private XRLine xrLine1;
		private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
		private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// These are running sums for the current group only. GroupHeader_BeforePrint and
		/// SetReportDataSource reset them, and Detail_BeforePrint adds to them.
		/// </summary>
		private TimeSpan m_totalIdleTime;
		private TimeSpan m_totalMoveTime;

		public DevicesIdleTimeDetailPrint()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // These two cells are filled by binding to the record fields named description and
            // name, which is why Detail_BeforePrint leaves them alone.
            m_fldDescription.DataBindings.Add("Text", null, "description");
            m_boxRadioName.DataBindings.Add("Text", null, "name");
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Report Component Designer generated code
		/// <summary>
		/// Besides the layout, this wires the three BeforePrint handlers and groups rows by name
		/// and then device_id, both ascending. The header is kept with the first detail row, and an
		/// empty data source prints no detail rows.
		/// </summary>
		private void InitializeComponent()
		{
            this.Style1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.m_tabDetail = new DevExpress.XtraReports.UI.XRTable();
            this.m_rowDetail = new DevExpress.XtraReports.UI.XRTableRow();
            this.m_fldDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldDescription = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldIdleTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldMoveTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldCoord = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldSpd = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldOpen = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.m_lblSubTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.m_picLogo = new DevExpress.XtraReports.UI.XRLabel();
            this.m_lblReportName = new DevExpress.XtraReports.UI.XRLabel();
            this.m_lineHeader = new DevExpress.XtraReports.UI.XRLine();
            this.m_tabHeader = new DevExpress.XtraReports.UI.XRTable();
            this.m_rowHeader = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_colSpeedTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.m_lblPageInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            this.m_lblDateInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            this.m_lineFooter = new DevExpress.XtraReports.UI.XRLine();
            this.GroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.m_boxRadioName = new DevExpress.XtraReports.UI.XRLabel();
            this.m_lblRadioName = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.m_fldTotalCaption = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldIdleTimeTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.m_fldMoveTimeTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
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
            this.Detail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.Detail.HeightF = 25F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            // 
            // m_tabDetail
            // 
            this.m_tabDetail.BorderColor = System.Drawing.Color.White;
            this.m_tabDetail.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.m_tabDetail.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.m_tabDetail.Name = "m_tabDetail";
            this.m_tabDetail.OddStyleName = "Style1";
            this.m_tabDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_tabDetail.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.m_rowDetail});
            this.m_tabDetail.SizeF = new System.Drawing.SizeF(700F, 25F);
            this.m_tabDetail.StylePriority.UseFont = false;
            this.m_tabDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // m_rowDetail
            // 
            this.m_rowDetail.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.m_fldDate,
            this.m_fldDescription,
            this.m_fldIdleTime,
            this.m_fldMoveTime,
            this.m_fldCoord,
            this.m_fldSpd,
            this.m_fldOpen});
            this.m_rowDetail.Name = "m_rowDetail";
            this.m_rowDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_rowDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.m_rowDetail.Weight = 1D;
            // 
            // m_fldDate
            // 
            this.m_fldDate.CanShrink = true;
            this.m_fldDate.Name = "m_fldDate";
            this.m_fldDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldDate.Text = "m_fldDate";
            this.m_fldDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldDate.Weight = 0.19285714285714287D;
            // 
            // m_fldDescription
            // 
            this.m_fldDescription.Name = "m_fldDescription";
            this.m_fldDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldDescription.StylePriority.UsePadding = false;
            this.m_fldDescription.StylePriority.UseTextAlignment = false;
            this.m_fldDescription.Text = "m_fldDescription";
            this.m_fldDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldDescription.Weight = 0.14285714285714285D;
            // 
            // m_fldIdleTime
            // 
            this.m_fldIdleTime.Name = "m_fldIdleTime";
            this.m_fldIdleTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldIdleTime.StylePriority.UsePadding = false;
            this.m_fldIdleTime.StylePriority.UseTextAlignment = false;
            this.m_fldIdleTime.Text = "m_fldIdleTime";
            this.m_fldIdleTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldIdleTime.Weight = 0.1D;
            // 
            // m_fldMoveTime
            // 
            this.m_fldMoveTime.Name = "m_fldMoveTime";
            this.m_fldMoveTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldMoveTime.StylePriority.UsePadding = false;
            this.m_fldMoveTime.StylePriority.UseTextAlignment = false;
            this.m_fldMoveTime.Text = "m_fldMoveTime";
            this.m_fldMoveTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldMoveTime.Weight = 0.1D;
            // 
            // m_fldCoord
            // 
            this.m_fldCoord.Multiline = true;
            this.m_fldCoord.Name = "m_fldCoord";
            this.m_fldCoord.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldCoord.Text = "m_fldCoord";
            this.m_fldCoord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldCoord.Weight = 0.3142857142857143D;
            // 
            // m_fldSpd
            // 
            this.m_fldSpd.Name = "m_fldSpd";
            this.m_fldSpd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldSpd.StylePriority.UseTextAlignment = false;
            this.m_fldSpd.Text = "m_fldSpd";
            this.m_fldSpd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.m_fldSpd.Weight = 0.09285714285714286D;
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
            this.m_fldOpen.Text = "map";
            this.m_fldOpen.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_fldOpen.Weight = 0.057142857142857141D;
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
            this.m_tabHeader.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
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
            this.xrTableCell2,
            this.xrTableCell6,
            this.xrTableCell7,
            this.xrTableCell4,
            this.m_colSpeedTitle,
            this.xrTableCell5});
            this.m_rowHeader.Name = "m_rowHeader";
            this.m_rowHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.m_rowHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.m_rowHeader.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.CanShrink = true;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell1.Text = "Date";
            this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell1.Weight = 0.19285714285714287D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "Action";
            this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell2.Weight = 0.14285714285714285D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Text = "Idle Time";
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell6.Weight = 0.1D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Text = "Drive Time";
            this.xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell7.Weight = 0.1D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Multiline = true;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell4.Text = "Coordinates";
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell4.Weight = 0.3142857142857143D;
            // 
            // m_colSpeedTitle
            // 
            this.m_colSpeedTitle.Multiline = true;
            this.m_colSpeedTitle.Name = "m_colSpeedTitle";
            this.m_colSpeedTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_colSpeedTitle.Text = "Speed({0})";
            this.m_colSpeedTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.m_colSpeedTitle.Weight = 0.092857142857142861D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell5.StylePriority.UsePadding = false;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Text = "Link";
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell5.Weight = 0.057142857142857141D;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.m_lblPageInfo,
            this.m_lblDateInfo,
            this.m_lineFooter});
            this.PageFooter.HeightF = 43F;
            this.PageFooter.Name = "PageFooter";
            this.PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // m_lblPageInfo
            // 
            this.m_lblPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(569.0834F, 17.00001F);
            this.m_lblPageInfo.Name = "m_lblPageInfo";
            this.m_lblPageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblPageInfo.SizeF = new System.Drawing.SizeF(130.9167F, 25F);
            this.m_lblPageInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.m_lblPageInfo.TextFormatString = "Page {0} of {1}";
            // 
            // m_lblDateInfo
            // 
            this.m_lblDateInfo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 17.00001F);
            this.m_lblDateInfo.Name = "m_lblDateInfo";
            this.m_lblDateInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_lblDateInfo.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.m_lblDateInfo.SizeF = new System.Drawing.SizeF(135F, 25F);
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
            this.GroupHeader.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupHeader_BeforePrint);
            // 
            // m_boxRadioName
            // 
            this.m_boxRadioName.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.m_boxRadioName.LocationFloat = new DevExpress.Utils.PointFloat(96F, 21F);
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
            this.m_lblRadioName.SizeF = new System.Drawing.SizeF(96F, 20F);
            this.m_lblRadioName.StylePriority.UseFont = false;
            this.m_lblRadioName.Text = "Radio:";
            // 
            // GroupFooter
            // 
            this.GroupFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1,
            this.xrTable1});
            this.GroupFooter.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GroupFooter.HeightF = 30F;
            this.GroupFooter.Name = "GroupFooter";
            this.GroupFooter.StylePriority.UseFont = false;
            this.GroupFooter.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupFooter_BeforePrint);
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(700F, 5F);
            // 
            // xrTable1
            // 
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 5F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new System.Drawing.SizeF(700F, 25F);
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.m_fldTotalCaption,
            this.m_fldIdleTimeTotal,
            this.m_fldMoveTimeTotal,
            this.xrTableCell8});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.StylePriority.UseBorders = false;
            this.xrTableRow1.Weight = 1D;
            // 
            // m_fldTotalCaption
            // 
            this.m_fldTotalCaption.Name = "m_fldTotalCaption";
            this.m_fldTotalCaption.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldTotalCaption.StylePriority.UsePadding = false;
            this.m_fldTotalCaption.StylePriority.UseTextAlignment = false;
            this.m_fldTotalCaption.Text = "Total:";
            this.m_fldTotalCaption.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldTotalCaption.Weight = 0.3357142857142857D;
            // 
            // m_fldIdleTimeTotal
            // 
            this.m_fldIdleTimeTotal.Name = "m_fldIdleTimeTotal";
            this.m_fldIdleTimeTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldIdleTimeTotal.StylePriority.UsePadding = false;
            this.m_fldIdleTimeTotal.StylePriority.UseTextAlignment = false;
            this.m_fldIdleTimeTotal.Text = "m_fldIdleTimeTotal";
            this.m_fldIdleTimeTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldIdleTimeTotal.Weight = 0.1D;
            // 
            // m_fldMoveTimeTotal
            // 
            this.m_fldMoveTimeTotal.Name = "m_fldMoveTimeTotal";
            this.m_fldMoveTimeTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.m_fldMoveTimeTotal.StylePriority.UseBorders = false;
            this.m_fldMoveTimeTotal.StylePriority.UseFont = false;
            this.m_fldMoveTimeTotal.StylePriority.UsePadding = false;
            this.m_fldMoveTimeTotal.StylePriority.UseTextAlignment = false;
            this.m_fldMoveTimeTotal.Text = "m_fldMoveTimeTotal";
            this.m_fldMoveTimeTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.m_fldMoveTimeTotal.Weight = 0.1D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.Weight = 0.46428571428571425D;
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
            // DevicesIdleTimeDetailPrint
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.PageFooter,
            this.GroupHeader,
            this.GroupFooter,
            this.topMarginBand1,
            this.bottomMarginBand1});
            this.ExportOptions.Csv.EncodingType = DevExpress.XtraPrinting.EncodingType.UTF8;
            this.ExportOptions.Html.Title = "";
            this.ExportOptions.Image.Format = System.Drawing.Imaging.ImageFormat.Jpeg;
            this.ExportOptions.Mht.Title = "";
            this.ExportOptions.Text.EncodingType = DevExpress.XtraPrinting.EncodingType.UTF8;
            this.ExportOptions.Xls.SheetName = "Sheet1";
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
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
		public IndividualServerManager ClientManager { get; set; }

		public void SetReportDataSource( ReportBase report )
		{
			m_lblReportName.Text = report.Name;
			// The cast throws InvalidCastException for any other report type, and by then the
			// title has already been set.
			DevicesIdleTimeReport r = (DevicesIdleTimeReport)report;
            // The subtitle has two lines. An unset end date, equal to MinValue, is shown as the
            // current time.
            m_lblSubTitle.Text		= 
                string.Format("from {0:g} to {1:g}", r.DateBeg, 
                    r.DateEnd == GALVETIX.Time.DateTimeEx.MinValue ? GALVETIX.Time.DateTimeEx.Now : r.DateEnd) + 
                    System.Environment.NewLine + 
                    string.Format("Idle speed = {0} {1}", r.IdleSpeed, UnitConverter.Speed_UnitName);

			ArrayList list			= report.GetSingleReportRecords();
            // Fills the {0} placeholder with the speed unit name, so with unit U, Speed({0})
            // becomes Speed(U). The placeholder is used up, so a second call on the same instance
            // keeps the first unit.
            m_colSpeedTitle.Text = ((XRTableCell)m_colSpeedTitle).Text = 
                string.Format(((XRTableCell)m_colSpeedTitle).Text, UnitConverter.Speed_UnitName);

			m_totalIdleTime			= TimeSpan.Zero;
			m_totalMoveTime			= TimeSpan.Zero;

			this.DataSource			= list;
			// With no records, the group header and its column titles are hidden.
			GroupHeader.Visible		= list.Count > 0;
		}

		private void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			ReportDataRecord record = base.GetCurrentRow() as ReportDataRecord;

			// Rows that are not a ReportDataRecord are skipped and add nothing to the totals.
			if( record == null )return;

			DevicesIdleTimeDataRecord rec = new DevicesIdleTimeDataRecord( record );
            
			m_fldDate.Text				= rec.PrintableDate;
            m_fldSpd.Text               = rec.PrintableSpeed;
            m_fldCoord.Text             = UnitConverter.GetFullGPSFormatWithNewLines(rec.latitude, rec.longitude);
            m_fldIdleTime.Text          = rec.PrintableIdleTime;
            m_fldMoveTime.Text          = rec.PrintableMoveTime;

			// Only rows with a non-zero latitude get a map link. The cell text and the link are
			// both cleared otherwise, so no link is left over from an earlier row.
			if( rec.latitude != 0 )
			{
				m_fldOpen.Text					= "map";
				try
				{
					// Coordinates are turned into text with the invariant culture, so the decimal
					// separator does not depend on the server culture. If this throws, the cell
					// keeps its map text but has no link.
					m_fldOpen.NavigateUrl = 
						string.Format("http://maps.google.com/maps?q={0:0.0000000},{1:0.0000000}",
						rec.latitude.ToString(Settings.InvariantCulture), 
						rec.longitude.ToString(Settings.InvariantCulture));
				}
				catch
				{
					m_fldOpen.NavigateUrl = string.Empty;
				}
			}
			else
			{
				m_fldOpen.Text					= string.Empty;
				m_fldOpen.NavigateUrl			= string.Empty;
			}
			// idle_time and move_time are read as ticks of 100 ns, so a value of 600,000,000 adds
			// one minute.
			m_totalIdleTime						+= new TimeSpan((long)rec.idle_time);
			m_totalMoveTime						+= new TimeSpan((long)rec.move_time);
		}

		private void GroupFooter_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// This runs after the group's detail rows, so the totals hold only that group's sums.
			m_fldIdleTimeTotal.Text = DevicesIdleTimeDataRecord.formatTimeSpan(m_totalIdleTime);
			m_fldMoveTimeTotal.Text = DevicesIdleTimeDataRecord.formatTimeSpan(m_totalMoveTime);
		}

		private void GroupHeader_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Zeroing here starts each device's totals fresh; without it, the footer sums would
			// carry over from earlier groups.
			m_totalIdleTime						= TimeSpan.Zero;
			m_totalMoveTime						= TimeSpan.Zero;
		}
	}
}
