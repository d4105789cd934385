<%@ Application Codebehind="Global.asax.cs" Inherits="Valdatia.MvcApplication" Language="C#" %>
