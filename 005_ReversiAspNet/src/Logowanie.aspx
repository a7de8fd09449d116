<%@ Page language="c#" Codebehind="Logowanie.aspx.cs" AutoEventWireup="false" Inherits="ReversiAspNet.WebForm0" %>
<html>
<head><title>Reversi - logowanie</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Label id="label1" runat="server">Podaj swój identyfikator:</asp:Label><br>
	<asp:TextBox id="textBox1" runat="server"></asp:TextBox>
	<asp:Button id="button1" runat="server" Text="Zaloguj"></asp:Button>
	<asp:Button id="button2" runat="server" Text="Wyloguj" Enabled="False"></asp:Button><br>
	<asp:CheckBox id="checkBox1" runat="server" Text="Gra z komputerem" Checked="True" Enabled="False"></asp:CheckBox>
	<asp:Button id="button3" runat="server" Text="Graj" Enabled="False"></asp:Button><br>
	<asp:Label id="label2" runat="server">Zalogowani gracze:</asp:Label><br>
	<asp:ListBox id="listBox1" runat="server" Rows="8" Width="200px"></asp:ListBox><br>
	<asp:Button id="button4" runat="server" Text="Odśwież"></asp:Button>
</form>
</body>
</html>
