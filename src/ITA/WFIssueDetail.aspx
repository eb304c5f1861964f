<%@ Page language="c#" Inherits="ITA.WFIssueDetail" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormIssueDetail" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:TextBox id="TextSubTitle" runat="server" ReadOnly="True" /> <asp:Label id="LabelPageName" runat="server" /></h2>
<table>
<tr><td><asp:Label id="LabelIssueTitleStatic" runat="server" /></td><td><asp:Label id="LabelIssueTitle" runat="server" /></td></tr>
<tr><td><asp:Label id="LabelStatusStatic" runat="server" /></td><td><asp:Label id="LabelStatus" runat="server" /></td></tr>
<tr><td><asp:Label id="LabelReferenceIDStatic" runat="server" /></td><td><asp:Label id="LabelReferenceID" runat="server" /></td></tr>
<tr><td><asp:Label id="LabelContactNameStatic" runat="server" /></td><td><asp:Label id="LabelContactName" runat="server" /></td></tr>
</table>
<asp:DataGrid id="CommentGrid" runat="server" AutoGenerateColumns="False" CellPadding="4">
<Columns>
<asp:ButtonColumn Text="View" CommandName="View" />
<asp:TemplateColumn HeaderText="Date"><ItemTemplate><%# Server.HtmlEncode(Eval("commentdate").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Comment"><ItemTemplate><%# Server.HtmlEncode(Eval("comment").ToString()) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:LinkButton id="LinkEditIssue" runat="server" /> | <asp:LinkButton id="LinkIssues" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
