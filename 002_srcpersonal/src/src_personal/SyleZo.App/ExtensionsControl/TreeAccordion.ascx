<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TreeAccordion.ascx.cs" Inherits="SyleZo.App.ExtensionsControl.TreeAccordion" %>
