<%@ Control Language="C#" Inherits="Catalyst.SharePoint.WebPartPageManager.UserControls.PageClearer" %>
