<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="StyleLink.ascx.cs" Inherits="SyleZo.App.ExtensionsControl.StyleLink" %>
