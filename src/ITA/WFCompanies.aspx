<%@ Page language="c#" Inherits="ITA.WFCompanies" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormCompanies" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:Label id="LabelPageName" runat="server" /></h2>
<asp:DataGrid id="CompanyGrid" runat="server" AutoGenerateColumns="False" CellPadding="4">
<Columns>
<asp:ButtonColumn Text="Edit" CommandName="Edit" />
<asp:BoundColumn DataField="displayname" HeaderText="Company" />
<asp:BoundColumn DataField="href" HeaderText="Folder" />
</Columns>
</asp:DataGrid>
<p><asp:LinkButton id="LinkHomePage" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
