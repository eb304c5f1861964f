<%@ Page language="c#" Inherits="ITA.WFEditCompany" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormEditCompany" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:Label id="LabelPageName" runat="server" /></h2>
<p><asp:Label id="LabelCompanyName" runat="server" /> <asp:TextBox id="TextCompanyName" runat="server" /></p>
<h3><asp:Label id="LabelContactInfo" runat="server" /></h3>
<table>
<tr><td><asp:Label id="StaticFirstName" runat="server" /></td><td><asp:TextBox id="TextFirstName" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticLastName" runat="server" /></td><td><asp:TextBox id="TextLastName" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticJobTitle" runat="server" /></td><td><asp:TextBox id="TextJobTitle" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticWebAddress" runat="server" /></td><td><asp:TextBox id="TextWebAddress" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticEmail" runat="server" /></td><td><asp:TextBox id="TextEmail" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticBusinessPhone" runat="server" /></td><td><asp:TextBox id="TextBusinessPhone" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticBusinessFax" runat="server" /></td><td><asp:TextBox id="TextBusinessFax" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticMobilePhone" runat="server" /></td><td><asp:TextBox id="TextMobilePhone" runat="server" /></td></tr>
</table>
<h3><asp:Label id="LabelBusinessAddress" runat="server" /></h3>
<table>
<tr><td><asp:Label id="StaticStreet" runat="server" /></td><td><asp:TextBox id="TextStreet" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticCity" runat="server" /></td><td><asp:TextBox id="TextCity" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticState" runat="server" /></td><td><asp:TextBox id="TextState" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticCode" runat="server" /></td><td><asp:TextBox id="TextCode" runat="server" /></td></tr>
<tr><td><asp:Label id="StaticCountry" runat="server" /></td><td><asp:TextBox id="TextCountry" runat="server" /></td></tr>
</table>
<p><asp:LinkButton id="LinkSaveChanges" runat="server" /> | <asp:LinkButton id="LinkCancel" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
