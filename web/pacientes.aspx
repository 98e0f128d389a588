<%@ Page Language="C#" MasterPageFile="~/MasterPage1.master" Inherits="pacientes.TFrmPaciente" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<h1>Pacientes</h1>
</asp:Content>
