<%@ Application Language="C#" Inherits="RESTFul_WCF.Global" %>
