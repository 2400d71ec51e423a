<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Forms.AddEditJobTicket" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Job ticket</title></head>
<body>
<form id="form1" runat="server" onsubmit="var d = document.getElementById('m_dtEnd').value; document.getElementById('m_endDateUtc').value = d ? 'endUtc=' + encodeURIComponent(new Date(d).toISOString()) : '';">
  <table id="MainTable" runat="server">
    <tr><td class="col1Width"><dx:ASPxLabel ID="m_lblName" runat="server" Text="Ticket:" /></td>
        <td><dx:ASPxTextBox ID="m_tbTicketId" runat="server" ReadOnly="true" /></td></tr>
    <tr><td class="col1Width"><dx:ASPxLabel ID="m_lblText" runat="server" Text="Text:" /></td>
        <td><dx:ASPxMemo ID="m_tbText" runat="server" /></td></tr>
    <tr><td class="col1Width"></td>
        <td><dx:ASPxCheckBox ID="m_chkEnableDeadline" runat="server" Text="Deadline" onclick="dtEnd.SetEnabled(this.checked)" /></td></tr>
    <tr><td class="col1Width"><dx:ASPxLabel ID="m_lblEndTime" runat="server" Text="End time:" /></td>
        <td><dx:ASPxDateEdit ID="m_dtEnd" runat="server" ClientInstanceName="dtEnd" /><dx:ASPxHiddenField ID="m_endDateUtc" runat="server" /></td></tr>
    <tr><td class="col1Width"><dx:ASPxLabel ID="m_lblPriority" runat="server" Text="Priority:" /></td>
        <td><dx:ASPxComboBox ID="m_cbPriority" runat="server" DropDownStyle="DropDownList">
              <Items>
                <dx:ListEditItem Text="Low" Value="1" />
                <dx:ListEditItem Text="Medium" Value="2" />
                <dx:ListEditItem Text="High" Value="3" />
              </Items>
            </dx:ASPxComboBox></td></tr>
    <tr><td class="col1Width"><dx:ASPxLabel ID="m_lblComment" runat="server" Text="Comment:" /></td>
        <td><dx:ASPxMemo ID="m_tbComment" runat="server" /></td></tr>
    <tr><td colspan="2"><dx:ASPxLabel ID="m_lblError" runat="server" ForeColor="Red" /></td></tr>
    <tr><td colspan="2"><dx:ASPxButton ID="m_btnOk" runat="server" Text="OK" />
        <dx:ASPxButton ID="m_btnCancel" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" /></td></tr>
  </table>
</form>
</body>
</html>
