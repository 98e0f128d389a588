<%@ Control Language="C#" Inherits="menu.TMenu" %>
<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="~/Default.aspx">Início</asp:HyperLink> |
<asp:HyperLink id="HyperLink2" runat="server" NavigateUrl="~/medicos.aspx">Médicos</asp:HyperLink> |
<asp:HyperLink id="HyperLink3" runat="server" NavigateUrl="~/pacientes.aspx">Pacientes</asp:HyperLink>
