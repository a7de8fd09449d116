<%@ Page language="c#" Codebehind="WebForm4.aspx.cs" AutoEventWireup="false" Inherits="SklepSQLAspNet.WebForm4" %>
<html>
<head><title>Nabywca</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Label id="label1" runat="server"></asp:Label><br>
	<asp:Label id="label2" runat="server"></asp:Label><br>
	<asp:Label id="label3" runat="server"></asp:Label><br>
	<asp:Label id="label6" runat="server">Zamówienia:</asp:Label>
	<asp:DataGrid id="dataGrid1" runat="server"></asp:DataGrid>
	<asp:Label id="label4" runat="server">Produkt:</asp:Label>
	<asp:DropDownList id="dropDownList1" runat="server"></asp:DropDownList>
	<asp:Label id="label5" runat="server">Ilość:</asp:Label>
	<asp:TextBox id="textBox1" runat="server">1</asp:TextBox>
	<asp:RangeValidator id="rangeValidator1" runat="server" ControlToValidate="textBox1" Type="Integer"
		MinimumValue="1" MaximumValue="1000" ErrorMessage="Ilość musi być liczbą od 1 do 1000"></asp:RangeValidator><br>
	<asp:Button id="button1" runat="server" Text="Zamów"></asp:Button>
</form>
</body>
</html>
