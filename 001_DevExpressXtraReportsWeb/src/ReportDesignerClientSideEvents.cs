/*
 * Exposes a set of named client-side events as string properties, each read and written through
 * the base class's GetEventHandler and SetEventHandler under a fixed event name. Twenty-one of
 * them key on the string constants declared at the top, while the eight Preview events key on
 * string literals repeated in each accessor. AddEventNames appends every one of these names after
 * the base class's own. When an event is added or removed, the property set and that name list
 * have to be changed together to stay matched.
 */
namespace DevExpress.XtraReports.Web {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using DevExpress.XtraReports.Web.ClientControls;
    using System.Web.UI;

    public class ReportDesignerClientSideEvents : CommonClientSideEvents {
        /// <summary>
        /// Each constant is the one key for its event: the property getter, the property setter and
        /// AddEventNames all use it, so editing a constant's text changes all three together and
        /// keeps them matching.
        /// </summary>
        const string SaveCommandExecuteName = "SaveCommandExecute";
        const string CustomizeMenuActionsName = "CustomizeMenuActions";
        const string CustomizeParameterEditorsName = "CustomizeParameterEditors";
        const string CustomizeParameterLookUpSourceName = "CustomizeParameterLookUpSource";
        const string ExitDesignerName = "ExitDesigner";
        const string ReportSavingName = "ReportSaving";
        const string ReportSavedName = "ReportSaved";
        const string ReportOpeningName = "ReportOpening";
        const string ReportOpenedName = "ReportOpened";
        const string ReportTabClosingName = "ReportTabClosing";
        const string ReportTabClosedName = "ReportTabClosed";
        const string TabChangedName = "TabChanged";
        const string ComponentAddedName = "ComponentAdded";
        const string CustomizeElementsName = "CustomizeElements";
        const string CustomizeSaveDialogName = "CustomizeSaveDialog";
        const string CustomizeSaveAsDialogName = "CustomizeSaveAsDialog";
        const string CustomizeOpenDialogName = "CustomizeOpenDialog";
        const string CustomizeToolboxName = "CustomizeToolbox";
        const string CustomizeFieldListActionsName = "CustomizeFieldListActions";
        const string CustomizeLocalizationName = "CustomizeLocalization";
        const string CustomizeWizardName = "CustomizeWizard";
        const string ViewerPrefix = "Preview";

        /// <summary>
        /// Every event property here carries the same attributes: DefaultValue("") makes an empty
        /// string the value the designer treats as unset and does not persist, NotifyParentProperty
        /// marks the owning property as changed when this one is edited, Localizable(false) keeps
        /// the value out of resources, and Editor names the design-time editor by
        /// assembly-qualified string so no compile-time reference to that design assembly is
        /// needed.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("")]
        public string SaveCommandExecute {
            // Reads the handler string held by the base class under SaveCommandExecuteName; the
            // setter writes under the same key, and AddEventNames registers that key first among
            // this class's names.
            get { return GetEventHandler(SaveCommandExecuteName); }
            set { SetEventHandler(SaveCommandExecuteName, value); }
        }
        /// <summary>
        /// Keyed by its own constant and distinct from PreviewCustomizeMenuActions further down,
        /// whose key carries the Preview prefix; AddEventNames registers this one second.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeMenuActions")]
        public string CustomizeMenuActions {
          get { return GetEventHandler(CustomizeMenuActionsName); }
          set { SetEventHandler(CustomizeMenuActionsName, value); }
        }
        /// <summary>
        /// Getter and setter share CustomizeParameterEditorsName, which AddEventNames lists third,
        /// directly before the look-up source event declared next.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeParameterEditors")]
        public string CustomizeParameterEditors {
            get { return GetEventHandler(CustomizeParameterEditorsName); }
            set { SetEventHandler(CustomizeParameterEditorsName, value); }
        }
        /// <summary>
        /// Stored under CustomizeParameterLookUpSourceName, a key separate from the
        /// parameter-editors event above even though both names start with CustomizeParameter; it
        /// is registered fourth.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeParameterLookUpSource")]
        public string CustomizeParameterLookUpSource {
            get { return GetEventHandler(CustomizeParameterLookUpSourceName); }
            set { SetEventHandler(CustomizeParameterLookUpSourceName, value); }
        }
        /// <summary>
        /// Follows the same get-and-set-by-name pattern; its key is the fifth name AddEventNames
        /// appends after the base class's names.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("ExitDesigner")]
        public string ExitDesigner {
            get { return GetEventHandler(ExitDesignerName); }
            set { SetEventHandler(ExitDesignerName, value); }
        }
        /// <summary>
        /// ReportSaving and ReportSaved below are kept under two different constants, so each
        /// property has its own key; AddEventNames lists ReportSaved before ReportSaving, as
        /// eleventh and twelfth.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("ReportSaving")]
        public string ReportSaving {
            get { return GetEventHandler(ReportSavingName); }
            set { SetEventHandler(ReportSavingName, value); }
        }
        /// <summary>
        /// Keyed by ReportSavedName for both accessors; in AddEventNames it comes right after
        /// TabChanged.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("ReportSaved")]
        public string ReportSaved {
            get { return GetEventHandler(ReportSavedName); }
            set { SetEventHandler(ReportSavedName, value); }
        }
        /// <summary>
        /// Declared before ReportOpened but registered after it: AddEventNames appends
        /// ReportOpenedName sixth and ReportOpeningName seventh.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("ReportOpening")]
        public string ReportOpening {
            get { return GetEventHandler(ReportOpeningName); }
            set { SetEventHandler(ReportOpeningName, value); }
        }
        /// <summary>
        /// Uses ReportOpenedName in both accessors; that key differs from ReportOpeningName, so the
        /// two properties each keep their own handler string.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("ReportOpened")]
        public string ReportOpened {
            get { return GetEventHandler(ReportOpenedName); }
            set { SetEventHandler(ReportOpenedName, value); }
        }
        /// <summary>
        /// ReportTabClosing and ReportTabClosed follow the same split: separate constants, with the
        /// closed event registered eighth and the closing event ninth.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("ReportTabClosing")]
        public string ReportTabClosing {
            get { return GetEventHandler(ReportTabClosingName); }
            set { SetEventHandler(ReportTabClosingName, value); }
        }
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("ReportTabClosed")]
        public string ReportTabClosed {
            // Reads and writes through ReportTabClosedName only; nothing in this class links it to
            // ReportTabClosing.
            get { return GetEventHandler(ReportTabClosedName); }
            set { SetEventHandler(ReportTabClosedName, value); }
        }
        /// <summary>
        /// The editor's base type is passed as a Type object here instead of the assembly-qualified
        /// string used elsewhere; both forms name System.Drawing.Design.UITypeEditor, which the
        /// System.Drawing.Design using directive brings in.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("TabChanged")]
        public string TabChanged {
            get { return GetEventHandler(TabChangedName); }
            set { SetEventHandler(TabChangedName, value); }
        }
        /// <summary>
        /// Stored under ComponentAddedName and registered thirteenth, the first name after the save
        /// pair.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("ComponentAdded")]
        public string ComponentAdded {
            get { return GetEventHandler(ComponentAddedName); }
            set { SetEventHandler(ComponentAddedName, value); }
        }
        /// <summary>
        /// Keyed by the bare name CustomizeElements; PreviewCustomizeElements uses a separate
        /// literal key, so the two customizations are kept apart.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeElements")]
        public string CustomizeElements {
          get { return GetEventHandler(CustomizeElementsName); }
          set { SetEventHandler(CustomizeElementsName, value); }
        }
        /// <summary>
        /// The save, save-as and open dialog events each have their own constant and are registered
        /// in that same order, fifteenth to seventeenth.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeSaveDialog")]
        public string CustomizeSaveDialog {
          get { return GetEventHandler(CustomizeSaveDialogName); }
          set { SetEventHandler(CustomizeSaveDialogName, value); }
        }
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeSaveAsDialog")]
        public string CustomizeSaveAsDialog {
          // CustomizeSaveAsDialogName is a separate key from CustomizeSaveDialogName, though the
          // two names differ only by "As".
          get { return GetEventHandler(CustomizeSaveAsDialogName); }
          set { SetEventHandler(CustomizeSaveAsDialogName, value); }
        }
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeOpenDialog")]
        public string CustomizeOpenDialog {
          // Open-dialog handler read and written by CustomizeOpenDialogName, the last of the three
          // dialog keys.
          get { return GetEventHandler(CustomizeOpenDialogName); }
          set { SetEventHandler(CustomizeOpenDialogName, value); }
        }
        /// <summary>
        /// Uses CustomizeToolboxName in both accessors; AddEventNames registers it eighteenth,
        /// after the dialog keys.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeToolbox")]
        public string CustomizeToolbox {
          get { return GetEventHandler(CustomizeToolboxName); }
          set { SetEventHandler(CustomizeToolboxName, value); }
        }
        /// <summary>
        /// Same pattern under CustomizeFieldListActionsName, registered nineteenth, just before the
        /// localization event.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeFieldListActions")]
        public string CustomizeFieldListActions {
          get { return GetEventHandler(CustomizeFieldListActionsName); }
          set { SetEventHandler(CustomizeFieldListActionsName, value); }
        }
        /// <summary>
        /// Keyed by CustomizeLocalizationName and registered twentieth in AddEventNames.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeLocalization")]
        public string CustomizeLocalization {
          get { return GetEventHandler(CustomizeLocalizationName); }
          set { SetEventHandler(CustomizeLocalizationName, value); }
        }
        /// <summary>
        /// The last constant-keyed event; AddEventNames appends it as the twenty-first and final
        /// constant before the literal Preview names.
        /// </summary>
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [Description("CustomizeWizard")]
        public string CustomizeWizard {
          get { return GetEventHandler(CustomizeWizardName); }
          set { SetEventHandler(CustomizeWizardName, value); }
        }

        /// <summary>
        /// From here on the keys are string literals with a Preview prefix rather than constants:
        /// each literal appears in the getter, the setter and AddEventNames, and all three copies
        /// must be spelled identically to stay matched. The attributes are listed in a different
        /// order than above, which does not change their meaning.
        /// </summary>
        [Description("PreviewDocumentReady")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string PreviewDocumentReady {
            get { return GetEventHandler("PreviewDocumentReady"); }
            set { SetEventHandler("PreviewDocumentReady", value); }
        }
        /// <summary>
        /// The literal is repeated in both accessors here and once more in AddEventNames, where it
        /// is third among the Preview names.
        /// </summary>
        [Description("PreviewEditingFieldChanged")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string PreviewEditingFieldChanged {
            get { return GetEventHandler("PreviewEditingFieldChanged"); }
            set { SetEventHandler("PreviewEditingFieldChanged", value); }
        }
        /// <summary>
        /// Declared before PreviewParametersReset but registered after it in AddEventNames, fifth
        /// versus fourth; each keeps its own literal key.
        /// </summary>
        [Description("PreviewParametersSubmitted")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string PreviewParametersSubmitted {
            get { return GetEventHandler("PreviewParametersSubmitted"); }
            set { SetEventHandler("PreviewParametersSubmitted", value); }
        }
        [Description("PreviewParametersReset")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string PreviewParametersReset {
            // Getter and setter both pass the literal "PreviewParametersReset", so a typo in
            // either one would split the pair onto different keys.
            get { return GetEventHandler("PreviewParametersReset"); }
            set { SetEventHandler("PreviewParametersReset", value); }
        }
        /// <summary>
        /// Declared fifth among the Preview properties but appended first among them by
        /// AddEventNames.
        /// </summary>
        [Description("PreviewClick")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string PreviewClick {
            get { return GetEventHandler("PreviewClick"); }
            set { SetEventHandler("PreviewClick", value); }
        }
        /// <summary>
        /// Keyed as PreviewCustomizeElements, kept apart from the plain CustomizeElements key by
        /// its prefix.
        /// </summary>
        [Description("PreviewCustomizeElements")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string PreviewCustomizeElements {
            get { return GetEventHandler("PreviewCustomizeElements"); }
            set { SetEventHandler("PreviewCustomizeElements", value); }
        }
        /// <summary>
        /// The Preview-prefixed counterpart of CustomizeMenuActions; a rename must touch both
        /// accessors and the matching AddEventNames entry.
        /// </summary>
        [Description("PreviewCustomizeMenuActions")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string PreviewCustomizeMenuActions {
            get { return GetEventHandler("PreviewCustomizeMenuActions"); }
            set { SetEventHandler("PreviewCustomizeMenuActions", value); }
        }
        /// <summary>
        /// Like TabChanged, this editor attribute passes UITypeEditor as a Type; it is the eighth
        /// Preview event and the last name AddEventNames appends.
        /// </summary>
        [Description("PreviewCustomizeExportOptions")]
        [NotifyParentProperty(true)]
        [Localizable(false)]
        [DefaultValue("")]
        [Editor("DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.9.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(UITypeEditor))]
        public string PreviewCustomizeExportOptions {
            get { return GetEventHandler("PreviewCustomizeExportOptions"); }
            set { SetEventHandler("PreviewCustomizeExportOptions", value); }
        }

        /// <summary>
        /// Builds the full list of event names: the base class adds its own names first, then this
        /// override appends the 21 constant keys and the 8 Preview literals, one per property in
        /// this class. List.Add does not check for repeats, so a key listed twice would appear
        /// twice; a new event property needs its key added here too.
        /// </summary>
        protected override void AddEventNames(List<string> names) {
            base.AddEventNames(names);
            names.Add(SaveCommandExecuteName);
            names.Add(CustomizeMenuActionsName);
            names.Add(CustomizeParameterEditorsName);
            names.Add(CustomizeParameterLookUpSourceName);
            names.Add(ExitDesignerName);
            names.Add(ReportOpenedName);
            names.Add(ReportOpeningName);
            names.Add(ReportTabClosedName);
            names.Add(ReportTabClosingName);
            names.Add(TabChangedName);
            names.Add(ReportSavedName);
            names.Add(ReportSavingName);
            names.Add(ComponentAddedName);
            names.Add(CustomizeElementsName);
            names.Add(CustomizeSaveDialogName);
            names.Add(CustomizeSaveAsDialogName);
            names.Add(CustomizeOpenDialogName);
            names.Add(CustomizeToolboxName);
            names.Add(CustomizeFieldListActionsName);
            names.Add(CustomizeLocalizationName);
            names.Add(CustomizeWizardName);

            // These literals must match the strings in the corresponding getters and setters
            // character for character, since no constant ties them together.
            names.Add("PreviewClick");
            names.Add("PreviewDocumentReady");
            names.Add("PreviewEditingFieldChanged");
            names.Add("PreviewParametersReset");
            names.Add("PreviewParametersSubmitted");
            names.Add("PreviewCustomizeElements");
            names.Add("PreviewCustomizeMenuActions");
            names.Add("PreviewCustomizeExportOptions");
        }
    }
}
