<%@ Page Language="C#" MasterPageFile="~/MasterPage1.master" Inherits="Default.TFrmDefault" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<h1>Clínica</h1>
<p>Bem-vindo. Escolha no menu os médicos ou os pacientes.</p>
</asp:Content>
