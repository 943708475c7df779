<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DialogForm.ascx.cs" Inherits="SyleZo.App.ExtensionsControl.DialogForm" %>
