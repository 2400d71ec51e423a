/*
 * Defines a period report that adds no settings of its own. Both constructors pass straight to
 * ReportByPeriodBase, and without WriteParams or ReadParams overrides the stored parameters are
 * only the base fields, under version 1.
 */
using System;
using BelneLin.Reporting;
using System.IO;
using GALVETIX.Logger;
using GALVETIX.Localization;
using BelneLin.Common;
using BelneLin.Logic.Utils;
using BelneLin.Helpers;
using GALVETIX.Time;
using CylaVan.Objects.Voice;

namespace CylaVan.Objects.Reporting
{
    public class CrossPatchActivityReport : ReportByPeriodBase
    {
        // параметры

        public CrossPatchActivityReport(ReportEnum reportType, String reportName) : base(reportType, reportName)
        {
        }

        public CrossPatchActivityReport(BinaryReader reader) : base(reader)
        {
        }
        
        #region PARAMS

        private const short C_VERSION = 1;
        public override short ParamVersion => C_VERSION;

        #endregion
    }
}
