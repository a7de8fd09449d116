<%@ Application Codebehind="Global.asax.cs" Inherits="SklepSQLAspNet.Global" %>
