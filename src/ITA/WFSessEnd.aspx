<%@ Page language="c#" Inherits="ITA.WFSessEnd" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormSessEnd" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:Label id="LabelSubTitle" runat="server" /></h2>
<p><asp:Label id="LabelInfoText" runat="server" /></p>
<p><asp:LinkButton id="LinkHomePage" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
