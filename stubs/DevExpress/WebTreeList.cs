// Stands in for DevExpress.Web.ASPxTreeList (DevExpress ASP.NET tree list, v19.2): nodes are
// appended by key or bound from DataSource (KeyFieldName) and rendered as a
// nested list: each node an <li data-key> with its values, a check box when selection is on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using DevExpress.Data;

namespace DevExpress.Web.ASPxTreeList
{
    public class TreeListNode
    {
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        internal TreeListNode(string key) { Key = key; }

        public string Key { get; }
        public bool Selected { get; set; }
        public bool Expanded { get; set; }
        public object DataItem { get; internal set; }
        public TreeListNodeCollection ChildNodes { get; } = new TreeListNodeCollection();

        /// <summary>A value set on the node, else the bound item's field.</summary>
        public object this[string fieldName]
        {
            get => m_values.TryGetValue(fieldName, out var v) ? v : RowValue.Get(DataItem, fieldName);
            set => m_values[fieldName] = value;
        }

        internal IEnumerable<object> Values
        {
            get
            {
                if (DataItem != null)
                    foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(DataItem)) yield return p.GetValue(DataItem);
                foreach (var v in m_values.Values) yield return v;
            }
        }
    }

    public class TreeListNodeCollection : Collection<TreeListNode> { }

    public class TreeListSettingsSelection
    {
        public bool Enabled { get; set; }
    }

    public class ASPxTreeList : ASPxWebControl
    {
        public ASPxTreeList() : base(HtmlTextWriterTag.Ul) { }

        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection();
        public object DataSource { get; set; }
        public string KeyFieldName { get; set; } = "ID";
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TreeListSettingsSelection SettingsSelection { get; } = new TreeListSettingsSelection();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();

        public TreeListNode AppendNode(object keyObject, TreeListNode parentNode)
        {
            var node = new TreeListNode(Convert.ToString(keyObject, CultureInfo.InvariantCulture));
            (parentNode?.ChildNodes ?? Nodes).Add(node);
            return node;
        }

        public void ClearNodes() => Nodes.Clear();

        public void ExpandAll() => walk(Nodes, n => n.Expanded = true);

        /// <summary>Replaces the nodes with one per data item.</summary>
        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            if (DataSource == null) return;
            ClearNodes();
            foreach (var item in (IEnumerable)DataSource)
                AppendNode(RowValue.Get(item, KeyFieldName), null).DataItem = item;
        }

        static void walk(TreeListNodeCollection nodes, Action<TreeListNode> action)
        {
            foreach (var n in nodes) { action(n); walk(n.ChildNodes, action); }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (ClientSideEvents.FocusedNodeChanged != null && !string.IsNullOrEmpty(ClientInstanceName))
                Page.ClientScript.RegisterStartupScript(typeof(ASPxWebControl), "dxFocus_" + ClientID,
                    ClientInstanceName + ".FocusedNodeChanged=function(){" + ClientSideEvents.Call(ClientSideEvents.FocusedNodeChanged) + "};", true);
        }

        protected override void RenderContents(HtmlTextWriter writer) => render(writer, Nodes);

        void render(HtmlTextWriter writer, TreeListNodeCollection nodes)
        {
            foreach (var node in nodes)
            {
                writer.AddAttribute("data-key", node.Key);
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                if (SettingsSelection.Enabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, node.Key);
                    if (node.Selected) writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                    writer.RenderEndTag();
                }
                foreach (var v in node.Values)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    writer.WriteEncodedText(Convert.ToString(v, CultureInfo.CurrentCulture));
                    writer.RenderEndTag();
                }
                if (node.ChildNodes.Count > 0)
                {
                    if (!node.Expanded) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                    writer.RenderBeginTag(HtmlTextWriterTag.Ul);
                    render(writer, node.ChildNodes);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }
    }
}
