<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PluralHolder.ascx.cs" Inherits="SyleZo.App.ExtensionsControl.PluralHolder" %>
