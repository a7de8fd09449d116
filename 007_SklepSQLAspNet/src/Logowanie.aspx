<%@ Page language="c#" Codebehind="WebForm3.aspx.cs" AutoEventWireup="false" Inherits="SklepSQLAspNet.WebForm3" %>
<html>
<head><title>Logowanie</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Label id="label1" runat="server">Podaj login i hasło.</asp:Label><br>
	<asp:Label id="label2" runat="server">Login:</asp:Label>
	<asp:TextBox id="textBox1" runat="server"></asp:TextBox><br>
	<asp:Label id="label3" runat="server">Hasło:</asp:Label>
	<asp:TextBox id="textBox2" runat="server" TextMode="Password"></asp:TextBox><br>
	<asp:Button id="button1" runat="server" Text="Zaloguj"></asp:Button><br>
	<asp:Button id="button2" runat="server" Text="Produkty (formularz)"></asp:Button>
	<asp:Button id="button3" runat="server" Text="Produkty (tabela)"></asp:Button>
</form>
</body>
</html>
