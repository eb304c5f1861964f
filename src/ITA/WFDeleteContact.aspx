<%@ Page language="c#" Inherits="ITA.WFDeleteContact" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormDeleteContact" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:TextBox id="TextSubTitle" runat="server" ReadOnly="True" /> <asp:Label id="LabelPageName" runat="server" /></h2>
<p><asp:Label id="LabelDeleteWarning" runat="server" /></p>
<p><asp:LinkButton id="LinkDeleteContact" runat="server" /> | <asp:LinkButton id="LinkCancel" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
