<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="FreeDataSource.ascx.cs" Inherits="SyleZo.App.ExtensionsControl.FreeDataSource" %>
