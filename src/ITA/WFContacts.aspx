<%@ Page language="c#" Inherits="ITA.WFContacts" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormContacts" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:TextBox id="TextSubTitle" runat="server" ReadOnly="True" /> <asp:Label id="LabelPageName" runat="server" /></h2>
<asp:DataGrid id="ContactGrid" runat="server" AutoGenerateColumns="False" CellPadding="4">
<Columns>
<asp:ButtonColumn Text="Select" CommandName="Select" />
<asp:TemplateColumn HeaderText="Contact"><ItemTemplate><%# Server.HtmlEncode(Eval("DisplayName").ToString()) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:LinkButton id="LinkHomePage" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
