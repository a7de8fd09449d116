<%@ Page language="c#" Codebehind="Reversi.aspx.cs" AutoEventWireup="false" Inherits="ReversiAspNet.WebForm1" %>
<html>
<head><title>Reversi</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Label id="label1" runat="server" Font-Bold="True">Reversi</asp:Label>
	<asp:Label id="labelMessage" runat="server"></asp:Label><br>
	<asp:Table id="table1" runat="server" CellSpacing="0" CellPadding="0"></asp:Table>
	<asp:Button id="button2" runat="server" Text="Nowa gra" Visible="False"></asp:Button><br>
	<asp:Label id="label2" runat="server" ForeColor="Green">Zielony:</asp:Label>
	<asp:Label id="label5" runat="server">2</asp:Label>
	<asp:Label id="label3" runat="server" ForeColor="Sienna">Brązowy:</asp:Label>
	<asp:Label id="label6" runat="server">2</asp:Label><br>
	<asp:ListBox id="listBox1" runat="server" Rows="8" Width="90px"></asp:ListBox>
	<asp:ListBox id="listBox2" runat="server" Rows="8" Width="90px"></asp:ListBox><br>
	<asp:Button id="button1" runat="server" Text="Ruch komputera"></asp:Button>
	<asp:Button id="button3" runat="server" Text="Wyloguj"></asp:Button>
	<asp:HyperLink id="hyperLink1" runat="server" NavigateUrl="Logowanie.aspx">Logowanie</asp:HyperLink>
</form>
</body>
</html>
