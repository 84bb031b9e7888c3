<%@ Application Codebehind="Global.asax.cs" Inherits="ZENDELIA.Web.MvcApplication" Language="C#" %>
