<%@ Application Codebehind="Global.asax.cs" Inherits="ReversiAspNet.Global" %>
