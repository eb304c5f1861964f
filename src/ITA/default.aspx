<%@ Page language="c#" Inherits="ITA.WFMain" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormMain" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:Label id="LabelPageName" runat="server" /></h2>
<p><asp:LinkButton id="LinkManageCompanies" runat="server" Text="Manage companies" /> | <asp:LinkButton id="LinkAdmin" runat="server" /></p>
<p><asp:Label id="LabelHelp" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
<asp:DataGrid id="CompanyGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="12" CellPadding="4">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:ButtonColumn Text="Contacts" CommandName="Contacts" HeaderText="Contacts" />
<asp:ButtonColumn Text="Issues" CommandName="Issues" HeaderText="Issues" />
<asp:BoundColumn DataField="displayname" />
<asp:BoundColumn DataField="href" HeaderText="Folder" />
<asp:BoundColumn DataField="Active" />
<asp:BoundColumn DataField="Resolved" />
<asp:BoundColumn DataField="Closed" />
<asp:BoundColumn DataField="Total" />
</Columns>
</asp:DataGrid>
<p><asp:Label id="LabelStaticCompanyTotal" runat="server" /> <asp:Label id="LabelNumberCompanies" runat="server" /></p>
</form>
</body>
</html>
