/*
 * Exposes the web document viewer's client-side event hooks as string properties, each holding the
 * script text for one named event. Every property reads and writes through the base class's
 * GetEventHandler and SetEventHandler, keyed by one of the internal name constants. Those
 * constants are the only link between a property and its stored handler text. AddEventNames
 * appends the same eleven names after the base class's own entries.
 */
namespace DevExpress.XtraReports.Web {
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Web.UI;
	using DevExpress.XtraReports.Web.ClientControls;
	/// <summary>
	/// Handler text is stored by CommonClientSideEvents. This class only adds the viewer-specific
	/// names and their accessors.
	/// </summary>
	public class WebDocumentViewerClientSideEvents : CommonClientSideEvents {
		/// <summary>
		/// Each name serves both as the storage key in its property's accessors and as the entry
		/// appended in AddEventNames, so renaming a constant changes both at once. A new event
		/// needs a constant, a property and an AddEventNames entry.
		/// </summary>
		internal const string PreviewClickName				= "PreviewClick";
		internal const string DocumentReadyName				= "DocumentReady";
		internal const string EditingFieldChangedName		= "EditingFieldChanged";
		internal const string ParametersResetName			= "ParametersReset";
		internal const string ParametersSubmittedName		= "ParametersSubmitted";
		internal const string CustomizeElementsName			= "CustomizeElements";
		internal const string CustomizeMenuActionsName		= "CustomizeMenuActions";
		internal const string CustomizeParameterLookUpSourceName	= "CustomizeParameterLookUpSource";
		internal const string CustomizeLocalizationName		= "CustomizeLocalization";
		internal const string CustomizeParameterEditorsName	= "CustomizeParameterEditors";
		internal const string CustomizeExportOptionsName = "CustomizeExportOptions";
		/// <summary>
		/// Designer metadata: an empty string is the default, the text is not localized, a change
		/// is reported to the parent property, and the design-time editor type is given by its
		/// assembly-qualified name and resolved by that name.
		/// </summary>
		[
		DescriptionAttribute("DocumentReady"),
		NotifyParentPropertyAttribute(true),
		LocalizableAttribute(false),
		DefaultValue(""),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string DocumentReady {
			// The getter and setter use the same constant, so the value read back is the one
			// stored under this event's name.
			get { return GetEventHandler(DocumentReadyName); }
			set { SetEventHandler(DocumentReadyName, value); }
		}
		[
		DescriptionAttribute("EditingFieldChanged"),
		NotifyParentPropertyAttribute(true),
		LocalizableAttribute(false),
		DefaultValue(""),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string EditingFieldChanged {
			get { return GetEventHandler(EditingFieldChangedName); }
			set { SetEventHandler(EditingFieldChangedName, value); }
		}
		[
		DescriptionAttribute("ParametersSubmitted"),
		NotifyParentPropertyAttribute(true),
		LocalizableAttribute(false),
		DefaultValue(""),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string ParametersSubmitted {
			get { return GetEventHandler(ParametersSubmittedName); }
			set { SetEventHandler(ParametersSubmittedName, value); }
		}
		[
		DescriptionAttribute("ParametersReset"),
		NotifyParentPropertyAttribute(true),
		LocalizableAttribute(false),
		DefaultValue(""),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string ParametersReset {
			get { return GetEventHandler(ParametersResetName); }
			set { SetEventHandler(ParametersResetName, value); }
		}
		[
		DescriptionAttribute("PreviewClick"),
		NotifyParentPropertyAttribute(true),
		LocalizableAttribute(false),
		DefaultValue(""),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string PreviewClick {
			get { return GetEventHandler(PreviewClickName); }
			set { SetEventHandler(PreviewClickName, value); }
		}
		[
		DescriptionAttribute("CustomizeElements"),
		NotifyParentPropertyAttribute(true),
		LocalizableAttribute(false),
		DefaultValue(""),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string CustomizeElements {
			get { return GetEventHandler(CustomizeElementsName); }
			set { SetEventHandler(CustomizeElementsName, value); }
		}
		[
		DescriptionAttribute("CustomizeMenuActions"),
		NotifyParentPropertyAttribute(true),
		LocalizableAttribute(false),
		DefaultValue(""),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string CustomizeMenuActions {
			get { return GetEventHandler(CustomizeMenuActionsName); }
			set { SetEventHandler(CustomizeMenuActionsName, value); }
		}
		[
		DescriptionAttribute("CustomizeParameterEditors"),
		NotifyParentPropertyAttribute(true),
		LocalizableAttribute(false),
		DefaultValue(""),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string CustomizeParameterEditors {
			get { return GetEventHandler(CustomizeParameterEditorsName); }
			set { SetEventHandler(CustomizeParameterEditorsName, value); }
		}
		[
		DescriptionAttribute("CustomizeParameterLookUpSource"),
		NotifyParentPropertyAttribute(true),
		LocalizableAttribute(false),
		DefaultValue(""),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string CustomizeParameterLookUpSource {
			get { return GetEventHandler(CustomizeParameterLookUpSourceName); }
			set { SetEventHandler(CustomizeParameterLookUpSourceName, value); }
		}
		/// <summary>
		/// This block uses the same metadata as the other events; only the order of the attributes
		/// differs, and that order has no effect.
		/// </summary>
		[
		DescriptionAttribute("CustomizeLocalization"),
		DefaultValue(""),
		LocalizableAttribute(false),
		NotifyParentPropertyAttribute(true),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string CustomizeLocalization {
			get { return GetEventHandler(CustomizeLocalizationName); }
			set { SetEventHandler(CustomizeLocalizationName, value); }
		}
		[
		DescriptionAttribute("CustomizeExportOptions"),
		DefaultValue(""),
		LocalizableAttribute(false),
		NotifyParentPropertyAttribute(true),
		EditorAttribute("DevExpress.Web.Design.CommonDesignerEditor, " + AssemblyInfo.SRAssemblyWebDesignFull, typeof(UITypeEditor))
		]
		public string CustomizeExportOptions {
			get { return GetEventHandler(CustomizeExportOptionsName); }
			set { SetEventHandler(CustomizeExportOptionsName, value); }
		}
		/// <summary>
		/// Receives a list and calls the base first, so the common event names come before the
		/// viewer-specific ones. It then appends the eleven names in a fixed order. List.Add
		/// accepts duplicates, so adding a name that is already present leaves it in the list
		/// twice.
		/// </summary>
		protected override void AddEventNames(List<string> names) {
			base.AddEventNames(names);
			names.Add(PreviewClickName);
			names.Add(DocumentReadyName);
			names.Add(EditingFieldChangedName);
			names.Add(ParametersResetName);
			names.Add(ParametersSubmittedName);
			names.Add(CustomizeElementsName);
			names.Add(CustomizeMenuActionsName);
			names.Add(CustomizeParameterEditorsName);
			names.Add(CustomizeParameterLookUpSourceName);
			names.Add(CustomizeLocalizationName);
			names.Add(CustomizeExportOptionsName);
		}
	}
}
