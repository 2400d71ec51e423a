<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Default21" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>Web Console</title>
  <asp:Literal ID="m_googleScript" runat="server" />
</head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <dx:ASPxSplitter ID="MainSplitter" runat="server">
    <dx:SplitterContentControl ID="TopSplitterControl" runat="server">
      <asp:Image ID="trboTitle" runat="server" AlternateText="Web Console" />
      <dx:ASPxButton ID="m_tabBtnMap" runat="server" Text="Map" UseSubmitBehavior="false" />
      <dx:ASPxButton ID="m_tabBtnReports" runat="server" Text="Reports" UseSubmitBehavior="false" />
      <dx:ASPxButton ID="m_tabBtnText" runat="server" Text="Text" UseSubmitBehavior="false" />
      <dx:ASPxButton ID="m_tabBtnJobTickets" runat="server" Text="Job tickets" UseSubmitBehavior="false" />
      <span id="sendTXTControl" runat="server">
        <dx:ASPxButton ID="m_btnSendSMS" runat="server" Text="Send text" UseSubmitBehavior="false" />
      </span>
      <dx:ASPxLabel ID="m_lblUser" runat="server" />
      <asp:LinkButton ID="m_linkLogout" runat="server" Text="Sign out" OnClick="m_btnLogout_Click" />
    </dx:SplitterContentControl>
    <dx:SplitterContentControl ID="BottomSplitterControl" runat="server">
      <dx:ASPxSplitter ID="MapSplitter" runat="server">
        <dx:SplitterContentControl ID="SplitterContentControl1" runat="server">
          <dx:ASPxSplitter ID="m_leftTreeSplitter" runat="server">
            <span id="m_lblRadios" runat="server">Radios</span>
            <span id="btnTreeviewRadio" runat="server">Groups</span>
            <span id="btnTreeViewLogical" runat="server">Logical</span>
            <span id="btnTreeviewStatus" runat="server">Status</span>
            <dx:ASPxTextBox ID="m_tbFilter" runat="server" ClientInstanceName="tbFilter" />
          </dx:ASPxSplitter>
        </dx:SplitterContentControl>
        <dx:SplitterContentControl ID="SplitterContentControl2" runat="server">
          <dx:ASPxButtonEdit ID="m_tbFindAddress" runat="server" ClientInstanceName="tbFindAddress" />
          <span id="btnRoute" runat="server">Route</span>
          <span id="btnClrRoute" runat="server">Clear route</span>
          <div id="map"></div>
          <div id="container" runat="server">
            <dx:ASPxListBox ID="m_lbTasks" runat="server" ClientInstanceName="lbTasks" />
          </div>
        </dx:SplitterContentControl>
      </dx:ASPxSplitter>
      <div id="tabJobTickets" runat="server">
        <dx:ASPxSplitter ID="m_jobTicketSplitter" runat="server">
          <dx:ASPxSplitter ID="m_jobTicketTopSplitter" runat="server" />
          <dx:ASPxSplitter ID="m_jobTicketBottomSplitter" runat="server">
            <dx:SplitterContentControl ID="SplitterContentControl5" runat="server" />
          </dx:ASPxSplitter>
        </dx:ASPxSplitter>
      </div>
      <div id="tabText" runat="server"></div>
    </dx:SplitterContentControl>
  </dx:ASPxSplitter>

  <dx:ASPxPopupControl ID="m_popupOtherCommands" runat="server" ClientInstanceName="popupOtherCommands">
    <dx:ASPxComboBox ID="m_cbWorkflow" runat="server" ClientInstanceName="cbWorkflow" />
    <dx:ASPxTextBox ID="m_tbNote" runat="server" ClientInstanceName="tbNote" />
    <dx:ASPxButton ID="m_btnSendWorkflow" runat="server" Text="Send" UseSubmitBehavior="false" />
  </dx:ASPxPopupControl>

  <dx:ASPxPopupControl ID="m_popupUserActivity" runat="server" ClientInstanceName="popupUserActivity" OnWindowCallback="m_popupUserActivity_WindowCallback">
    <dx:ASPxTreeList ID="m_listUserActivities" runat="server" ClientInstanceName="listUserActivities">
      <SettingsSelection Enabled="true" />
    </dx:ASPxTreeList>
    <dx:ASPxButton ID="m_btnOkUserActivity" runat="server" Text="OK" UseSubmitBehavior="false" />
    <dx:ASPxButton ID="m_btnCancelUserActivity" runat="server" Text="Cancel" UseSubmitBehavior="false" />
  </dx:ASPxPopupControl>

  <dx:ASPxPopupControl ID="m_popupSendMessage" runat="server" ClientInstanceName="popupSendMessage" OnWindowCallback="m_popupSendMessage_OnWindowCallback">
    <asp:Label ID="m_lblTextMessage" runat="server" Text="Recipients" />
    <dx:ASPxTreeList ID="m_textMessageList" runat="server" ClientInstanceName="textMessageList">
      <SettingsSelection Enabled="true" />
    </dx:ASPxTreeList>
    <dx:ASPxCheckBox ID="m_chkSendToOffline" runat="server" Text="Send to offline radios" />
    <dx:ASPxButton ID="m_btnSendTextMessage" runat="server" Text="Send" UseSubmitBehavior="false" />
    <dx:ASPxButton ID="m_btnCloseSendText" runat="server" Text="Close" UseSubmitBehavior="false" />
  </dx:ASPxPopupControl>

  <dx:ASPxPopupControl ID="m_popupRoute" runat="server" ClientInstanceName="popupRoute">
    <dx:ASPxTextBox ID="m_boxFilterRoute" runat="server" ClientInstanceName="boxFilterRoute" />
    <dx:ASPxHyperLink ID="m_lnkRouteSelectAll" runat="server" Text="Select all" />
    <dx:ASPxHyperLink ID="m_lnkRouteDeselectAll" runat="server" Text="Deselect all" />
    <dx:ASPxTimeEdit ID="m_dtStart" runat="server" ClientInstanceName="dtStart" />
    <dx:ASPxTimeEdit ID="m_dtEnd" runat="server" ClientInstanceName="dtEnd" />
    <dx:ASPxCheckBox ID="m_chkOptimizeRoute" runat="server" Text="Optimize route" />
    <dx:ASPxButton ID="m_btnShowRoute" runat="server" Text="Show" UseSubmitBehavior="false" />
    <dx:ASPxButton ID="m_btnCloseShowRoute" runat="server" Text="Close" UseSubmitBehavior="false" />
  </dx:ASPxPopupControl>

  <dx:ASPxPopupControl ID="m_popupProperties" runat="server" ClientInstanceName="popupProperties" OnWindowCallback="ASPxPopupControl1_WindowCallback">
    <dx:PopupControlContentControl ID="PopupControlContentControl1" runat="server">
      <dx:ASPxLabel ID="m_lblName_" runat="server" Text="Name:" /> <dx:ASPxLabel ID="m_lblName" runat="server" />
      <dx:ASPxLabel ID="m_lblGroup_" runat="server" Text="Groups:" /> <dx:ASPxLabel ID="m_lblGroup" runat="server" />
      <dx:ASPxLabel ID="m_lblRadioID_" runat="server" Text="Radio ID:" /> <dx:ASPxLabel ID="m_lblRadioID" runat="server" />
      <dx:ASPxLabel ID="m_lblMdcID_" runat="server" Text="MDC ID:" /> <dx:ASPxLabel ID="m_lblMdcID" runat="server" />
      <dx:ASPxLabel ID="m_lblSMS_" runat="server" Text="Text:" /> <dx:ASPxCheckBox ID="m_chkDisplay" runat="server" ClientEnabled="false" />
      <dx:ASPxLabel ID="m_lblGPS_" runat="server" Text="GPS:" /> <dx:ASPxCheckBox ID="m_chkGPS" runat="server" ClientEnabled="false" />
      <dx:ASPxButton ID="m_btnCloseProperties" runat="server" Text="Close" UseSubmitBehavior="false" />
    </dx:PopupControlContentControl>
  </dx:ASPxPopupControl>

  <dx:ASPxPopupControl ID="m_addressControl" runat="server" ClientInstanceName="addressControl">
    <dx:ASPxListBox ID="lbAddresses" runat="server" ClientInstanceName="lbAddresses" />
    <dx:ASPxButton ID="m_btnCloseAddresses" runat="server" Text="Close" UseSubmitBehavior="false" />
  </dx:ASPxPopupControl>

  <dx:ASPxPopupControl ID="m_infoControl" runat="server" ClientInstanceName="infoControl">
    <dx:ASPxImage ID="m_imgInfo" runat="server" />
    <dx:ASPxLabel ID="m_lblInfoRadio" runat="server" />
    <dx:ASPxLabel ID="m_lblInfoDate" runat="server" />
    <dx:ASPxMemo ID="m_infoText" runat="server" ReadOnly="true" />
    <dx:ASPxButton ID="m_btnInfoPrev" runat="server" Text="&lt;" UseSubmitBehavior="false" />
    <dx:ASPxLabel ID="m_lblInfo" runat="server" />
    <dx:ASPxButton ID="m_btnInfoNext" runat="server" Text="&gt;" UseSubmitBehavior="false" />
    <dx:ASPxButton ID="m_btnCloseInfo" runat="server" Text="Close" UseSubmitBehavior="false" />
  </dx:ASPxPopupControl>

  <dx:ASPxPopupControl ID="m_wndRecipients" runat="server" ClientInstanceName="wndRecipients" />

  <dx:ASPxPopupControl ID="m_wndOptions" runat="server" ClientInstanceName="wndOptions">
    <dx:ASPxCheckBox ID="m_chkShowSMSOnMap" runat="server" Text="Show text messages on the map" />
    <dx:ASPxCheckBox ID="m_chkShowMenu" runat="server" Text="Show menu" />
    <dx:ASPxCheckBox ID="m_chkOptimizedLabelsOnMap" runat="server" Text="Optimized labels on the map" />
  </dx:ASPxPopupControl>
</form>
</body>
</html>
