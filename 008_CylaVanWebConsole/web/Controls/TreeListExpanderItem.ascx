<%@ Control Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Controls.TreeListExpanderItem" %>
<%@ Register TagPrefix="cv" Namespace="CylaVan.WebConsole.Controls" Assembly="CylaVan.WebConsole" %>
<table id="treeListRoot" runat="server" class="treeListRoot">
  <tr>
    <td id="m_chkTd" runat="server"><cv:ImageCheckBox ID="m_chkVisible" runat="server" /></td>
    <td><span id="m_iconImg" runat="server" class="treeListIcon"></span></td>
    <td><dx:ASPxLabel ID="m_lblName" runat="server" /><asp:HiddenField ID="hdn" runat="server" /></td>
    <td><table id="m_btnTable" runat="server"><tr><td><span id="m_lastGpsImg" runat="server"></span></td></tr></table></td>
  </tr>
  <tr id="treeListEx" runat="server">
    <td colspan="4"><dx:ASPxLabel ID="m_lblSpeed" runat="server" /> <span id="m_lastGpsImg2" runat="server"></span> <dx:ASPxLabel ID="m_lblGPSAgo" runat="server" /></td>
  </tr>
</table>
