<%@ Page language="c#" Inherits="ITA.WFContactIssue" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormContactIssue" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:TextBox id="TextSubTitle" runat="server" ReadOnly="True" /> <asp:Label id="LabelPageName" runat="server" /></h2>
<h3><asp:Label id="LabelContactName" runat="server" /></h3>
<p><asp:Label id="LabelDetails" runat="server" /></p>
<p><asp:LinkButton id="LinkEditContact" runat="server" /> | <asp:LinkButton id="LinkDeleteContact" runat="server" /> | <asp:LinkButton id="LinkContacts" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
