<%@ Page language="c#" Codebehind="WebForm2.aspx.cs" AutoEventWireup="false" Inherits="SklepSQLAspNet.WebForm2" %>
<html>
<head><title>Produkty</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:ListBox id="listBox1" runat="server" Rows="6" AutoPostBack="True"></asp:ListBox><br>
	<asp:Label id="label1" runat="server">Nazwa:</asp:Label>
	<asp:TextBox id="textBox1" runat="server" Text='<%# wiersz["Nazwa"] %>'></asp:TextBox><br>
	<asp:Label id="label2" runat="server">Cena:</asp:Label>
	<asp:TextBox id="textBox2" runat="server" Text='<%# wiersz["Cena"] %>'></asp:TextBox><br>
	<asp:Label id="label3" runat="server">Opis:</asp:Label>
	<asp:TextBox id="textBox3" runat="server" Text='<%# wiersz["Opis"] %>'></asp:TextBox><br>
	<asp:Label id="label4" runat="server" Text='<%# PobierzDate() %>'></asp:Label>
</form>
</body>
</html>
