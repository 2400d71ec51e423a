<%@ Control Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Controls.CheckComboBox" %>
<dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server" Text="All">
  <dx:ASPxTreeList ID="TreeList1" runat="server"><SettingsSelection Enabled="true" /></dx:ASPxTreeList>
  <dx:ASPxButton ID="m_btnSelectAll" runat="server" Text="Select all" UseSubmitBehavior="false" />
  <dx:ASPxButton ID="m_btnUnselectAll" runat="server" Text="Unselect all" UseSubmitBehavior="false" />
</dx:ASPxDropDownEdit>
