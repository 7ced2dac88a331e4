<%@ Page Language="C#" Inherits="Inventory_ImportExportMac" %>
<html>
<body>
<asp:Literal ID="Require_var" runat="server" />
<form id="form1" runat="server">
<asp:Label ID="lblModImportExportMac" runat="server" Text="Import / Export MAC5" />
<asp:Label ID="lblModImportExportMacDescript" runat="server" Text="Upload a MAC5 text file to read its materials." />
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="btnUpload_Click" />
</form>
</body>
</html>
