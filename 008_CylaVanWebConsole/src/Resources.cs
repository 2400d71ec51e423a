/*
 * Static read-only properties that pass straight through to the generated Properties.Resources
 * strings, exposing report and policy timer resources under public names. Each getter reads the
 * resource on every call, with no caching.
 */
namespace CylaVan.WebConsole {
	/// <summary>
	/// The class holds no state; adding a resource means adding another matching pass-through
	/// property.
	/// </summary>
	public class Resources {

		public static string Default_PolicyTimerStyle {
			get {
				return Properties.Resources.Default_PolicyTimerStyle;
			}
		}

		public static string Default_PolicyTimerTemplate {
			get {
				return Properties.Resources.Default_PolicyTimerTemplate;
			}
		}

		public static string ReportGenerationInfo {
			get {
				return Properties.Resources.ReportGenerationInfo;
			}
		}

		public static string ReportGPSByFilter {
			get {
				return Properties.Resources.ReportGPSByFilter;
			}
		}

		public static string ReportGPSRegions {
			get {
				return Properties.Resources.ReportGPSRegions;
			}
		}

		public static string ReportIdleTime {
			get {
				return Properties.Resources.ReportIdleTime;
			}
		}

		public static string ReportGPSTraceDetail {
			get {
				return Properties.Resources.ReportGPSTraceDetail;
			}
		}

		public static string ReportMessagesForPeriod {
			get {
				return Properties.Resources.ReportMessagesForPeriod;
			}
		}

		public static string ReportVoiceRecording {
			get {
				return Properties.Resources.ReportVoiceRecording;
			}
		}

	}
}
