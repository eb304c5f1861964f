<%@ Page language="c#" Inherits="ITA.WFIssues" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormIssues" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:TextBox id="TextSubTitle" runat="server" ReadOnly="True" /> <asp:Label id="LabelPageName" runat="server" /></h2>
<asp:DataGrid id="IssueGrid" runat="server" AutoGenerateColumns="False" DataKeyField="href" CellPadding="4">
<Columns>
<asp:ButtonColumn Text="Select" CommandName="Select" />
<asp:TemplateColumn HeaderText="Title"><ItemTemplate><%# Server.HtmlEncode(Eval("title").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Status"><ItemTemplate><%# Server.HtmlEncode(Eval("status").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Contact"><ItemTemplate><%# Server.HtmlEncode(Eval("contact").ToString()) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:LinkButton id="LinkHomePage" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
