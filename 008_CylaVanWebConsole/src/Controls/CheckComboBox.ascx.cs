/*
 * Hosts a DevExpress drop-down editor whose template holds a tree list and "select all"/"unselect
 * all" buttons, giving a multi-select combo box. Server code fills the tree through Add and Clear.
 * OnLoad connects the client-side behaviour: opening the drop-down triggers a tree-list callback,
 * closing it rewrites the editor text, and the buttons call a shared page-level script. That
 * script is registered once per page and used by every instance.
 */
using System;
using System.Text;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using System.Web.UI.WebControls;

namespace CylaVan.WebConsole.Controls
{
    public class CheckComboBox : UserControl
    {
        protected ASPxDropDownEdit ASPxDropDownEdit1;

        string m_clientInstanceName = String.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Client names are built from ClientID so two instances on one page get separate
            // client objects, and the generated scripts reference their own tree.
            ASPxDropDownEdit1.ClientInstanceName = ClientID + "_dropDown";
            getTreeList().ClientInstanceName = ClientID + "_treeList";
            string treeListName = getTreeList().ClientInstanceName;

            getTreeList().Height = Unit.Pixel(200);

            // Each time the list opens, the tree list makes a callback with an empty argument, so
            // its nodes are refreshed on the server before the user sees them.
            ASPxDropDownEdit1.ClientSideEvents.DropDown = "function(s,e) {" + treeListName + ".PerformCallback('');}";
            ASPxDropDownEdit1.ClientSideEvents.CloseUp = getUpdateTextScript();
            getButton("m_btnSelectAll").ClientSideEvents.Click = "function(s,e){CheckComboBox_SelectAll(true," + treeListName + ");}";
            getButton("m_btnUnselectAll").ClientSideEvents.Click = "function(s,e){CheckComboBox_SelectAll(false," + treeListName + ");}";

            // The helper functions take the tree as a parameter, so one copy serves every
            // instance; the key is per type, and later instances skip registration.
            if (!Page.ClientScript.IsStartupScriptRegistered(GetType(), "CheckComboBox"))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script type=text/javascript>");

                sb.Append("function CheckComboBox_GetSelectedIds(tree) {");
                sb.Append("var items = tree.GetVisibleSelectedNodeKeys();");
                // Returns 0 when nothing or every visible node is selected, which means "no
                // filter"; otherwise it returns the keys joined by semicolons, for example keys 3
                // and 7 out of ten give "3;7".
                sb.Append("if (items.length == 0 || items.length == tree.GetVisibleNodeKeys().length) return 0;");
                sb.Append("var texts = [];");
                sb.Append("for (var i = 0; i < items.length; i++)");
                sb.Append("texts.push(items[i]);");
                sb.Append("return texts.join(';');");
                sb.Append("}");

                sb.Append("function CheckComboBox_SelectAll(value, tree) {");
                sb.Append("var items = tree.GetVisibleNodeKeys();");
                sb.Append("for (var i = 0; i < items.length; i++)");
                sb.Append("tree.SelectNode(items[i], value);");
                sb.Append("}");

                sb.Append("</script>");
                Page.ClientScript.RegisterStartupScript(GetType(), "CheckComboBox", sb.ToString());
            }
        }

        public void Clear()
        {
            getTreeList().ClearNodes();
        }


        /// <summary>
        /// Builds the CloseUp handler with both client names baked in; it shows "All" when no node
        /// or every visible node is selected, otherwise the count, for example 2 of 5 gives "2
        /// item(s) selected".
        /// </summary>
        string getUpdateTextScript()
        {
            string treeListName = getTreeList().ClientInstanceName;
            string dropDownName = ASPxDropDownEdit1.ClientInstanceName;
            return
            "function UpdateText() {\r\n" +
           "            var items = " + treeListName + ".GetVisibleSelectedNodeKeys();\r\n" +
            "            var selectedText = " + treeListName + ".GetVisibleSelectedNodeKeys().length.toString() + ' item(s) selected';\r\n" +
            "            var isAllSelected = " + treeListName + ".GetVisibleSelectedNodeKeys().length == " + treeListName + ".GetVisibleNodeKeys().length;\r\n" +
            "            if (isAllSelected || items.length == 0)\r\n" +
            "                " + dropDownName + ".SetText('All');\r\n" +
            "            else\r\n" +
            "                " + dropDownName + ".SetText(selectedText);" +
            "}";
        }

        public void Add(string text, object id)
        {
            // Appends a root-level node keyed by id and puts the display text in its "Name" field.
            getTreeList().AppendNode(id, null)["Name"] = text;
        }

        public ASPxTreeList getTreeList()
        {
            // The tree and buttons live inside the drop-down's template, so they are found by
            // control ID through FindControl on each call.
            return (ASPxTreeList)ASPxDropDownEdit1.FindControl("TreeList1");
        }

        public ASPxButton getButton(string name)
        {
            return (ASPxButton)ASPxDropDownEdit1.FindControl(name);
        }

        public string ClientInstanceName
        {
            // An unset or empty name falls back to ClientID.
            get { return (string.IsNullOrEmpty(m_clientInstanceName)) ? ClientID : m_clientInstanceName; }
            set { m_clientInstanceName = value; }
        }
    }
}
