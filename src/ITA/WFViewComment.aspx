<%@ Page language="c#" Inherits="ITA.WFViewComment" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormViewComment" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:TextBox id="TextSubTitle" runat="server" ReadOnly="True" /> <asp:Label id="LabelPageName" runat="server" /></h2>
<table>
<tr><td><asp:Label id="LabelIssueTitleStatic" runat="server" /></td><td><asp:Label id="LabelIssueTitle" runat="server" /></td></tr>
<tr><td><asp:Label id="LabelCommentDateStatic" runat="server" /></td><td><asp:Label id="LabelCommentDate" runat="server" /></td></tr>
<tr><td><asp:Label id="LabelCommentStatic" runat="server" /></td><td><asp:Label id="LabelComment" runat="server" /></td></tr>
</table>
<p><asp:LinkButton id="LinkGotoIssueDetail" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
