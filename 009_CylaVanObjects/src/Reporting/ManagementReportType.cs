/*
 * 16-bit report kinds numbered 0 to 6, with ScorePerMonth as the default.
 */
namespace CylaVan.Objects.Reporting
{
    public enum ManagementReportType : short
    {
        ScorePerMonth = 0,
        LengthPerMonth,
        ReportedTimePerMonth,
        StateOfRadios,
        ScoreForRadioSummary,
        ScoreForUser,
        ScoreForUserSummary,
    }
}
