<%@ Page language="c#" Codebehind="WebForm1.aspx.cs" AutoEventWireup="false" Inherits="SklepSQLAspNet.WebForm1" %>
<html>
<head><title>Produkty</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<h3>Produkty</h3>
	<asp:DataGrid id="dataGrid1" runat="server"></asp:DataGrid>
</form>
</body>
</html>
