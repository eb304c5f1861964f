<%@ Page language="c#" Inherits="ITA.WFAdmin" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormAdmin" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:Label id="LabelPageName" runat="server" /></h2>
<table>
<tr><td><asp:Label id="StaticBaseUri" runat="server" /></td><td><asp:TextBox id="TextBaseUri" runat="server" Columns="50" /></td></tr>
<tr><td><asp:Label id="StaticUsername" runat="server" /></td><td><asp:TextBox id="TextUsername" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticPassword" runat="server" /></td><td><asp:TextBox id="TextPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td><asp:Label id="StaticDomain" runat="server" /></td><td><asp:TextBox id="TextDomain" runat="server" /></td></tr>
</table>
<p><asp:LinkButton id="LinkSaveChanges" runat="server" /> | <asp:LinkButton id="LinkCancel" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
