<%@ Application Codebehind="Global.asax.cs" Inherits="LanroMex.MvcApplication" Language="C#" %>
