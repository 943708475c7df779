<%@ Control Language="C#" AutoEventWireup="true" CodeFile="Version.ascx.cs" Inherits="View_Module_Version" %>

<p>IIS SyleZo [#Version1]: 1.1 Beta</p>
<br />
© 2015 Example Studio
<br />
[#Version2]
<br />
<a target="_blank" href="http://www.studio.example/">[#Version3]</a>
