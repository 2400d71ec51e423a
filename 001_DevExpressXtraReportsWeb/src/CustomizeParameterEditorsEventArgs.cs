/*
 * Carries one report parameter, the web editor built for it and the owning report to code that
 * customizes parameter editors. A handler may swap in a different editor, which must not be null.
 * A flag tells whether the parameter value is to be set on the editor; it is true unless the
 * internal constructor passes otherwise.
 */
namespace DevExpress.XtraReports.Web {
	using System;
	using System.Web.UI;
	using System.ComponentModel;
	using DevExpress.Utils;
	using DevExpress.Web;
	using DevExpress.XtraReports.Parameters;
	using DevExpress.XtraReports.UI;
	#region CustomizeParameterEditorsEventArgs
	public class CustomizeParameterEditorsEventArgs : EventArgs {
		[EditorBrowsable(EditorBrowsableState.Never)]
		public const bool ShouldSetParameterValueDefault = true;
		ASPxEditBase editor;
		public ASPxEditBase Editor {
			get { return editor; }
			set {
				Guard.ArgumentNotNull(value, "Editor");
				editor = value;
			}
		}
		public Parameter Parameter { get; private set; }
		public XtraReport Report { get; private set; }
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSetParameterValue { get; set; }
		public CustomizeParameterEditorsEventArgs(Parameter parameter, ASPxEditBase editor, XtraReport report)
			: this(parameter, editor, report, ShouldSetParameterValueDefault) { }
		internal CustomizeParameterEditorsEventArgs(Parameter parameter, ASPxEditBase editor, XtraReport report, bool shouldSetParameterValue) {
			Parameter = parameter;
			// Assigns the field directly, bypassing the setter's null check, so a null editor
			// passed to the constructor is kept as is.
			this.editor = editor;
			Report = report;
			ShouldSetParameterValue = shouldSetParameterValue;
		}
	}
	#endregion
}
