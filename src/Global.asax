<%@ Application Codebehind="Global.asax.cs" Inherits="CalroVio.MvcApplication" Language="C#" %>
