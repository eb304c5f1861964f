<%@ Page language="c#" Inherits="ITA.WFEditIssue" AutoEventWireup="false" %>
<html>
<head><title>Issue Tracking</title></head>
<body>
<form id="FormEditIssue" method="post" runat="server">
<h1><asp:Label id="LabelTitle" runat="server" /></h1>
<h2><asp:TextBox id="TextSubTitle" runat="server" ReadOnly="True" /> <asp:Label id="LabelPageName" runat="server" /></h2>
<table>
<tr><td><asp:Label id="LabelIssueTitleStatic" runat="server" /></td><td><asp:TextBox id="TextIssueTitle" runat="server" /></td></tr>
<tr><td><asp:Label id="LabelStatusStatic" runat="server" /></td><td><asp:RadioButton id="RadioButtonStatus1" runat="server" GroupName="Status" /> <asp:RadioButton id="RadioButtonStatus2" runat="server" GroupName="Status" /> <asp:RadioButton id="RadioButtonStatus3" runat="server" GroupName="Status" /></td></tr>
<tr><td><asp:Label id="LabelReferenceIDStatic" runat="server" /></td><td><asp:TextBox id="TextReferenceID" runat="server" /> <asp:Label id="LabelFieldNotRequiredStatic" runat="server" /></td></tr>
<tr><td><asp:Label id="LabelContactNameStatic" runat="server" /><asp:Label id="LabelContactName2Static" runat="server" Text="Contact" /></td><td><asp:Label id="LabelContactName" runat="server" /><asp:DropDownList id="DropDownListContacts" runat="server" DataTextField="DisplayName" DataValueField="href" /> <asp:CheckBox id="CheckboxUnassigned" runat="server" AutoPostBack="True" /></td></tr>
</table>
<p><asp:LinkButton id="LinkSaveChanges" runat="server" /> | <asp:LinkButton id="LinkCancel" runat="server" /></p>
<p><asp:Label id="LabelErrorText" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
