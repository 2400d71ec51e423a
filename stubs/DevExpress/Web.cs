// Stands in for DevExpress.Web (DevExpress ASP.NET controls, v19.2): the editors, buttons,
// containers and callbacks the web console declares and calls. Each derives from the ASP.NET
// control it stands for and renders plain HTML; containers take their content as child controls
// (no ContentCollection/Panes wrappers). A ClientInstanceName gives a small client object
// (GetText/SetText/GetValue/GetDate/SetEnabled/Show/Hide/PerformCallback) once
// ASPxWebControl.RegisterBaseScript or any control with a ClientInstanceName is on the page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Data
{
    /// <summary>Reads a named value of a data row: dictionary entry, (custom) property or string indexer.</summary>
    internal static class RowValue
    {
        public static bool TryGet(object row, string field, out object value)
        {
            value = null;
            if (row == null || string.IsNullOrEmpty(field)) return false;
            if (row is IDictionary d) { value = d.Contains(field) ? d[field] : null; return d.Contains(field); }
            var prop = TypeDescriptor.GetProperties(row).Find(field, true);
            if (prop != null) { value = prop.GetValue(row); return true; }
            var indexer = row.GetType().GetProperty("Item", new[] { typeof(string) });
            if (indexer == null) return false;
            value = indexer.GetValue(row, new object[] { field });
            return true;
        }

        public static object Get(object row, string field) => TryGet(row, field, out var v) ? v : null;

        public static string Format(object value, string format) =>
            value == null || value is DBNull ? string.Empty
            : string.IsNullOrEmpty(format) ? Convert.ToString(value, CultureInfo.CurrentCulture)
            : string.Format(CultureInfo.CurrentCulture, format, value);
    }
}

namespace DevExpress.Web
{
    public enum DropDownStyle { DropDownList, DropDown }

    public enum EditFormat { Date, DateTime, Time, Custom }

    /// <summary>Client handlers ("function(s,e){...}") for the events the controls raise in the browser.</summary>
    public class ClientSideEvents
    {
        public string Click { get; set; }
        public string DropDown { get; set; }
        public string CloseUp { get; set; }
        public string FocusedNodeChanged { get; set; }

        internal static string Call(string handler) => string.IsNullOrEmpty(handler) ? null : "(" + handler + ")(this,{});";
    }

    internal static class ClientObject
    {
        const string BaseScript =
            "function dxControl(n,id,cb){var e=document.getElementById(id);window[n]={" +
            "GetText:function(){return e.value!=null?e.value:e.textContent;}," +
            "SetText:function(t){if(e.value!=null)e.value=t;else e.textContent=t;}," +
            "GetValue:function(){return this.GetText();},SetValue:function(v){this.SetText(v);}," +
            "GetDate:function(){var v=this.GetText();return v?new Date(v):null;}," +
            "SetEnabled:function(b){e.disabled=!b;},Show:function(){e.style.display='';},Hide:function(){e.style.display='none';}," +
            "PerformCallback:function(a){if(cb)cb(a==null?'':String(a));}," +
            // tree list: node keys and their check boxes
            "GetVisibleNodeKeys:function(){return [].map.call(e.querySelectorAll('li[data-key]'),function(l){return l.getAttribute('data-key');});}," +
            "GetVisibleSelectedNodeKeys:function(){return [].map.call(e.querySelectorAll('input[type=checkbox]:checked'),function(c){return c.value;});}," +
            "SelectNode:function(k,v){[].forEach.call(e.querySelectorAll('input[type=checkbox]'),function(c){if(c.value==k)c.checked=v!==false;});}," +
            // tree list: the focused node, and its FocusedNodeChanged handler (set by the tree list)
            "SetFocusedNodeKey:function(k){this.focusedKey=k;},GetFocusedNodeKey:function(){return this.focusedKey;}," +
            "RaiseFocusedNodeChanged:function(){if(this.FocusedNodeChanged)this.FocusedNodeChanged();}};}";

        public static void RegisterBase(Page page)
        {
            if (!page.ClientScript.IsClientScriptBlockRegistered(typeof(ASPxWebControl), "dxBase"))
                page.ClientScript.RegisterClientScriptBlock(typeof(ASPxWebControl), "dxBase", BaseScript, true);
        }

        /// <summary>Declares the client object of a control; callbackResult is the client function
        /// that receives a callback's answer (only for controls that take callbacks).</summary>
        public static void Register(Control control, string name, string callbackResult = null)
        {
            if (string.IsNullOrEmpty(name) || control.Page == null) return;
            RegisterBase(control.Page);
            string cb = callbackResult == null ? "null" : "function(a){" +
                control.Page.ClientScript.GetCallbackEventReference(control, "a", callbackResult, "null", true) + ";}";
            control.Page.ClientScript.RegisterStartupScript(typeof(ASPxWebControl), "dx_" + control.ClientID,
                "dxControl('" + name + "','" + control.ClientID + "'," + cb + ");", true);
        }

        public static void Disable(WebControl control, bool clientEnabled)
        {
            if (!clientEnabled) control.Attributes["disabled"] = "disabled";
        }
    }

    /// <summary>Base of the DevExpress containers and list editors (a div unless told otherwise).</summary>
    public class ASPxWebControl : WebControl
    {
        public ASPxWebControl() : base(HtmlTextWriterTag.Div) { }
        protected ASPxWebControl(HtmlTextWriterTag tag) : base(tag) { }

        public string ClientInstanceName { get; set; }
        public bool ClientEnabled { get; set; } = true;
        public string Theme { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ClientObject.Disable(this, ClientEnabled);
            ClientObject.Register(this, ClientInstanceName, this is ICallbackEventHandler ? CallbackResultScript : null);
        }

        /// <summary>Client function given a callback's answer.</summary>
        internal virtual string CallbackResultScript => "function(r){}";

        /// <summary>Sends the browser to url (app-relative "~/" allowed): within a callback of an
        /// ASPxCallback the answer tells the client to go there, otherwise the response redirects.</summary>
        public static void RedirectOnCallback(string url)
        {
            var context = HttpContext.Current;
            if (context.CurrentHandler is Page page && page.IsCallback)
                context.Items[typeof(ASPxWebControl)] = url.StartsWith("~") ? VirtualPathUtility.ToAbsolute(url) : url;
            else
                context.Response.Redirect(url, false);
        }

        internal static string TakeRedirect()
        {
            var url = HttpContext.Current?.Items[typeof(ASPxWebControl)] as string;
            return url == null ? null : "redirect:" + url;
        }

        /// <summary>Registers the client script the controls' client objects are built on.</summary>
        public static void RegisterBaseScript(Page page) => ClientObject.RegisterBase(page);
    }

    public class ASPxButton : Button
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();
        public string ClientInstanceName { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            if (ClientSideEvents.Click != null) OnClientClick = ClientSideEvents.Call(ClientSideEvents.Click);
            base.OnPreRender(e);
            ClientObject.Register(this, ClientInstanceName);
        }
    }

    public class ASPxLabel : Label { }

    public class ASPxHyperLink : HyperLink { }

    public class ASPxImage : System.Web.UI.WebControls.Image { }

    public class ASPxCheckBox : CheckBox
    {
        public bool ClientEnabled { get; set; } = true;

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!ClientEnabled) InputAttributes["disabled"] = "disabled";
        }
    }

    public class ASPxTextBox : TextBox
    {
        public bool ClientEnabled { get; set; } = true;
        public string ClientInstanceName { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ClientObject.Disable(this, ClientEnabled);
            ClientObject.Register(this, ClientInstanceName);
        }
    }

    public class ASPxButtonEdit : ASPxTextBox { }

    public class ASPxMemo : ASPxTextBox
    {
        public ASPxMemo() { TextMode = TextBoxMode.MultiLine; }

        /// <summary>Mono's multi-line TextBox writes a line break and the writer's indentation
        /// before the text; without indentation the text area holds just the text (browsers drop
        /// that first line break).</summary>
        protected override void Render(HtmlTextWriter writer)
        {
            int indent = writer.Indent;
            writer.Indent = 0;
            base.Render(writer);
            writer.Indent = indent;
        }
    }

    /// <summary>A text input holding the number (Mono's TextBox renders no value in its HTML5 modes).</summary>
    public class ASPxSpinEdit : ASPxTextBox { }

    /// <summary>A date and time picker: a text input holding yyyy-MM-ddTHH:mm, or the custom
    /// EditFormatString (Mono's TextBox renders no value in its HTML5 modes).</summary>
    public class ASPxTimeEdit : ASPxTextBox
    {
        const string IsoFormat = "yyyy-MM-ddTHH:mm";

        public EditFormat EditFormat { get; set; } = EditFormat.DateTime;
        public string EditFormatString { get; set; }

        bool custom => EditFormat == EditFormat.Custom && !string.IsNullOrEmpty(EditFormatString);

        /// <summary>DateTime.MinValue while empty or not a date.</summary>
        public DateTime DateTime
        {
            get
            {
                if (DateTime.TryParseExact(Text, IsoFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ||
                    custom && DateTime.TryParseExact(Text, EditFormatString, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ||
                    DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                    return d;
                return DateTime.MinValue;
            }
            set { Text = value == DateTime.MinValue ? string.Empty : value.ToString(custom ? EditFormatString : IsoFormat, custom ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture); }
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (custom) { var d = DateTime; DateTime = d; }
            base.OnPreRender(e);
        }
    }

    public class ASPxDateEdit : ASPxTimeEdit
    {
        public DateTime Date { get => DateTime; set => DateTime = value; }
    }

    /// <summary>Named values kept in one hidden input as a URL-encoded query string.</summary>
    public class ASPxHiddenField : HiddenField
    {
        public object this[string key]
        {
            get => HttpUtility.ParseQueryString(Value ?? string.Empty)[key];
            set
            {
                var values = HttpUtility.ParseQueryString(Value ?? string.Empty);
                values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
                Value = values.ToString();
            }
        }
    }

    public class ListEditItem
    {
        public ListEditItem() { }
        public ListEditItem(string text) : this(text, text) { }
        public ListEditItem(string text, object value) { Text = text; Value = value; }

        public string Text { get; set; }
        public object Value { get; set; }

        internal string ValueText => Convert.ToString(Value ?? Text, CultureInfo.InvariantCulture);
    }

    public class ListEditItemCollection : Collection<ListEditItem>
    {
        public ListEditItem Add(string text, object value)
        {
            var item = new ListEditItem(text, value);
            Add(item);
            return item;
        }
    }

    /// <summary>A select element over Items; the posted option value selects the item.</summary>
    public abstract class ASPxListEdit : ASPxWebControl, IPostBackDataHandler
    {
        int m_index = -1;
        string m_posted;
        protected string m_text;

        protected ASPxListEdit() : base(HtmlTextWriterTag.Select) { }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListEditItemCollection Items { get; } = new ListEditItemCollection();

        public int SelectedIndex
        {
            get
            {
                if (m_posted != null)
                    for (int i = 0; i < Items.Count; i++)
                        if (Items[i].ValueText == m_posted) return i;
                return m_index < Items.Count ? m_index : -1;
            }
            set { m_index = value; m_posted = null; m_text = null; }
        }

        public ListEditItem SelectedItem => SelectedIndex >= 0 ? Items[SelectedIndex] : null;

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int selected = SelectedIndex;
            for (int i = 0; i < Items.Count; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, Items[i].ValueText);
                if (i == selected) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(Items[i].Text ?? string.Empty);
                writer.RenderEndTag();
            }
        }

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            m_posted = postCollection[postDataKey];
            m_text = null;
            return false;
        }

        public void RaisePostDataChangedEvent() { }
    }

    public class ASPxComboBox : ASPxListEdit
    {
        public DropDownStyle DropDownStyle { get; set; }
        public int MaxLength { get; set; }

        /// <summary>The selected item's text; set, it selects the item with that text, or (style
        /// DropDown) keeps the text as typed.</summary>
        public string Text
        {
            get => SelectedItem?.Text ?? m_text ?? string.Empty;
            set
            {
                int found = -1;
                for (int i = 0; i < Items.Count; i++)
                    if (Items[i].Text == value) { found = i; break; }
                SelectedIndex = found;
                if (found < 0 && DropDownStyle == DropDownStyle.DropDown) m_text = value;
            }
        }
    }

    public class ASPxListBox : ASPxListEdit
    {
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Size, "10");
            base.AddAttributesToRender(writer);
        }
    }

    public class CallbackEventArgs : EventArgs
    {
        public CallbackEventArgs(string parameter) { Parameter = parameter; }
        public string Parameter { get; }
        public string Result { get; set; }
    }

    public delegate void CallbackEventHandler(object source, CallbackEventArgs e);

    /// <summary>Raises Callback for a parameter posted by its client object's PerformCallback
    /// (ASP.NET client callback); the answer is e.Result.</summary>
    public class ASPxCallback : ASPxWebControl, ICallbackEventHandler
    {
        string m_result;

        public event CallbackEventHandler Callback;

        public void RaiseCallbackEvent(string eventArgument)
        {
            var e = new CallbackEventArgs(eventArgument);
            Callback?.Invoke(this, e);
            m_result = e.Result;
        }

        public string GetCallbackResult() => TakeRedirect() ?? m_result;

        internal override string CallbackResultScript => "function(r){if(r&&r.indexOf('redirect:')==0)location.href=r.substring(9);}";

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
        }
    }

    public class PopupWindowCallbackArgs : EventArgs
    {
        public PopupWindowCallbackArgs(string parameter) { Parameter = parameter; }
        public string Parameter { get; }
    }

    public delegate void PopupWindowCallbackEventHandler(object source, PopupWindowCallbackArgs e);

    /// <summary>A hidden div with its content; a client PerformCallback raises WindowCallback and
    /// the content, rendered again, replaces the div's inner HTML.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class ASPxPopupControl : ASPxWebControl, ICallbackEventHandler
    {
        public event PopupWindowCallbackEventHandler WindowCallback;

        public void RaiseCallbackEvent(string eventArgument) => WindowCallback?.Invoke(this, new PopupWindowCallbackArgs(eventArgument));

        public string GetCallbackResult()
        {
            var sw = new StringWriter();
            RenderContents(new HtmlTextWriter(sw));
            return sw.ToString();
        }

        internal override string CallbackResultScript => "function(r){document.getElementById('" + ClientID + "').innerHTML=r;}";

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
        }
    }

    [ParseChildren(false), PersistChildren(true)]
    public class PopupControlContentControl : ASPxWebControl { }

    [ParseChildren(false), PersistChildren(true)]
    public class ASPxSplitter : ASPxWebControl { }

    [ParseChildren(false), PersistChildren(true)]
    public class SplitterContentControl : ASPxWebControl { }

    /// <summary>A text input showing the selection, over a panel with the child controls (the
    /// drop-down window); focusing the input opens the panel (DropDown), leaving the panel closes
    /// it (CloseUp).</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class ASPxDropDownEdit : ASPxWebControl, INamingContainer
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();
        public string Text { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text ?? string.Empty);
            writer.AddAttribute("onfocus", "this.nextSibling.style.display='';" + ClientSideEvents.Call(ClientSideEvents.DropDown));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.AddAttribute("onmouseleave", "this.style.display='none';" + ClientSideEvents.Call(ClientSideEvents.CloseUp));
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            base.RenderContents(writer);
            writer.RenderEndTag();
        }
    }

    /// <summary>One tab: its Name keys it, its child controls are its content.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class TabPage : ASPxWebControl
    {
        public TabPage() { }
        public TabPage(string text, string name) { Text = text; Name = name; }

        public string Text { get; set; }
        public string Name { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute("data-tab", Name ?? string.Empty);
        }
    }

    public class TabPageCollection : Collection<TabPage>
    {
        readonly Control m_owner;
        internal TabPageCollection(Control owner) { m_owner = owner; }

        protected override void InsertItem(int index, TabPage item)
        {
            base.InsertItem(index, item);
            m_owner.Controls.Add(item);
        }
    }

    /// <summary>A list of tab captions over the tab pages.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class ASPxPageControl : ASPxWebControl
    {
        public ASPxPageControl() { TabPages = new TabPageCollection(this); }

        public TabPageCollection TabPages { get; }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is TabPage page) TabPages.Add(page);
            else base.AddParsedSubObject(obj);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (var page in TabPages)
            {
                if (!page.Visible) continue;
                writer.AddAttribute("data-tab", page.Name ?? string.Empty);
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                writer.WriteEncodedText(page.Text ?? string.Empty);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            base.RenderContents(writer);
        }
    }
}
