<%@ Control Language="C#" CodeFile="FlashCounter.ascx.cs" Inherits="FlashCounter" %>
<%-- A Flash control: its client is a Flash movie calling Flash.Web.UI.FlashService; it renders no HTML. --%>
