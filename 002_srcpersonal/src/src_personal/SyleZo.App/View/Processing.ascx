<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Processing.ascx.cs" Inherits="SyleZo.App.View.Processing" %>
<%@ Import Namespace="SyleZo.App" %>

<script type="text/javascript" src="/Scripts/jQuery.Blocking-pre1.0.1.min.js"></script>
<script type="text/javascript">
    function showProcessingBlocker(id) {
        $('.WaterMarkUserName').blockrow('destroy');
        $('#passwd').blockrow('destroy');

        $('#' + id).blockrow({
            msg: '<img alt="processing" class="img" style="width:64px;height64px;" src="/Images/Processing.gif"/>'
 , use_iframe_if_present: false
 , override_defaults: true
 , use_ajaxstart: false
 , ignore_inputs: false
 , ignore_clicks: true
        });
    }
</script>

<style type="text/css">
    .p-table
    {
        margin: 0 auto;
        font-family: "Microsoft New Tai Lue" ,Geneva, sans-serif;
        font-size: 1.1em;
        line-height: 1.3em;
    }
    .p-table td
    {
        padding: 0 0 0 0 
    }   
    .p-table-header
    {
        margin: 0 auto;
        width: 100%;
    }
    .p-table-header td
    {
         padding: 0 0 5px 0
    }  
    .doing
    {
        color: #2a72a5;
    }
    .pc
    {
        text-align: right;
	    padding: 0 0 0 10px;
    }
    .pct
    {
	    text-align: right;
    }
    .pc2
    {
        padding: 0 0 0 5px;
    }
    #act
    {
        width: 100%;
        height: 5px;
    }
    #act-bar
    {
        background: url("/Images/progressbar.gif");
        width: 200px;
        height: 5px;
        display: none;
        margin: 0 auto;
    }
</style>

<table id="Table1" cellpadding="10" cellspacing="0" border="0" class="p-table" 
    align="center" runat="server">
    <tr>
        <td align="center" style="font: bold 1.2em verdana, tahoma, arial, sans-serif;">
            <asp:Label ID="typelabel" runat="server"></asp:Label>
        </td>
    </tr>
    <tr>
        <td align="left">
            <asp:Label ID="alllabel" runat="server"></asp:Label>
        </td>
    </tr>
    <tr>
        <td align="center" style="font-size: 12px;" class="doing">
            <span class="pc2" runat="server">
                <asp:Label ID="type" runat="server"></asp:Label>
            </span><span class="pc2"><strong>
                <asp:Label ID="count" runat="server"></asp:Label>
                </strong></span><span class="pc2" runat="server">Rows In
                </span><span class="pc2">
                    <strong>
                        <asp:Label ID="total" runat="server"></asp:Label>
                        </strong></span> <span class="pc2">
                            <asp:Label ID="t" runat="server"></asp:Label></span></td>
    </tr>
    <tr style="margin-bottom: 10px;">
        <td align="center" style="border-bottom: 1px solid #86B95F; padding: 0 0 8px 0">
            <div id="u">
                <asp:Label ID="update" runat="server"></asp:Label>
            </div>
        </td>
    </tr>
    <tr style="padding: 0 0 15px 0;">
        <td align="left">
            <table cellpadding="5" border="0" cellspacing="0" class="p-table-header" width="100%">
                <tr>
                    <td align="left" style="font-size: 13px;">
                        <asp:Label ID="elapsedtime" runat="server"></asp:Label>
                        <span id="tt" runat="server">Time Elapsed
                    </span><span id="ut"><strong id="t">4 Minutes, 36 Seconds.</strong></span>
                    </td>
                    <td class="pct">
                        <div id="act-bar">
                        </div>
                        <div id="act-result" style="font-weight: bold;">
                            <img style="height: 11px;" runat="server" src="/Images/ps.gif" />
                        </div>
                    </td>
                </tr>
            </table>
        </td>
    </tr>    
    <tr>
        <td align="right">
            <asp:Panel ID="progressbar" runat="server" width="100%" BackColor="#b0c4de" BorderStyle="Ridge" BorderWidth="0" Height="20" BorderColor="#1C5E55">
                <asp:LinearGradientPanel ID="LinearGradientPanel1" Style="background-color: #b0c4de" BackgroundMidpoint="100" 
                        BackgroundColor="#b0c4de" BackgroundHoverColor="#3399ff" BackgroundAnchorToWidthOf="Self" runat="server">
                    </asp:LinearGradientPanel>
            </asp:Panel>			
        </td>
    </tr>
</table>
