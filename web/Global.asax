<%@ Application Language="C#" Inherits="Global.TGlobal" %>
