<%@ Import Namespace="System.Collections" %>
<%@ Import Namespace="SyleZo.App" %>
<%@ Import Namespace="SyleZo.App.View" %>
<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ServerList.ascx.cs" Inherits="SyleZo.App.View.ServerList" %>
<link rel="Stylesheet" href="/Content/jquery.jgrid.css" />
<link rel="stylesheet" href="/Content/jquery/jquery.contextmenu.css" type="text/css" />
<link rel="Stylesheet" href="/Content/ui.jqgridpicture.css" />
<link rel="Stylesheet" href="/Content/ui.grid.css" />
<%if (Request.UserAgent.Contains("MSIE"))
    {%>
<link rel="Stylesheet" href="/Content/jquery.jgrid.IE.css" />
<%} %>
<link rel="Stylesheet" href="/Content/ui.multiselect.css" />
<script type="text/javascript" src="/Scripts/ui.multiselect.js"></script>
<script type="text/javascript" src="/Scripts/jsonserializer.js"></script>
<script type="text/javascript" src="/Scripts/ui.numberSpinner.js"></script>
<link rel="stylesheet" type="text/css" href="/Content/ui.numberspinner.css"/>   
<script type="text/javascript" src="/Scripts/jquery.jgrid.ext.js"></script>
<script type="text/javascript" src="/Scripts/jquery.jgrid.js"></script>
<script type="text/javascript" src="/Scripts/jquery.contextmenu.r2.js"></script> 
<script type="text/javascript" src="/Scripts/ui.grid.picture.js"></script>
<script type="text/javascript">    
    $().ready(function () {
        $(".jqGrid").jqGrid({
            colModel: [
            {/* Id */ name: 'Id', index: 'Id', label: 'Id', width: 200, sortable: false, hidden: true },
            {/* ServerName */ name: 'ServerName', index: 'ServerName', label: 'Server Name', width: 200, sortable: false, firsthidden: true },
            {/* Text */ name: 'Text', index: 'Text', label: 'Connection', width: 200, sortable: false },
            {/* ServerList */ name: 'ServerList', index: 'ServerList', label: 'Server List', width: 200, sortable: false, firsthidden: true},
            {/* Picture */ name: 'pic', width: 20, sortable: false, resizable: false, size: 18, align: 'center', formatter: 'picture', label: 'Status' },
            {/* Icon */ name: 'act', width: 60, sortable: false, formatter: 'actions', align: 'center',
                editoptions: {
                    margin: { left: -1500, top: 30 },
                    width: '0px',
                    edit: false,
                    add: false,
                    keys: null,
                    onEdit: edits, onSubmit: null, onCancel: canceles,
                    hidden: true,
                    selectFirst: null,
                    submitdata: '&nbsp;',
                    canceldata: '&nbsp;',
                    aftersavefunc: null,
                    errorfunc: null,
                    afterrestorefunc: null
                },
                formatoptions: {
                    onEditFuncArgs: null,
                    onSubmitFuncArgs: null,
                    onCancelFuncArgs: null,
                    keys: null
}
}
            ],
            id: 'data',
            ondblClickRow: dbl,
            datatype: 'local',
            cloneHeader: true,
            autowidth: true,
            shrinkToFit: false,
            height: 'auto',
            treeGrid: true,
            treedatatype: 'local', 
            ExpandColumn: 'Text',
            loadui: 'disable',
            ExpandColClick: true,
            treeGridModel: 'adjacency',
            recordValidation: { ignoreStatusField: false },
            emptyRecords: ' ',
            sortOrder: 'asc',
            sortName: 'Text',
            multiselect: true,
            multiselectWidth: 16,
            multiboxHeaderOnly: false,
            rownumbers: true,
            rowNum: 1000000,
            pager: jQuery('#pages')
        }).navGrid('#pages',
            { refresh: true, search: false, view: false, edit: false, add: false, del: false },
            { url: null, errorTextFormat: null }).navButton('filter', false);;

        jQuery('.jqGrid').jqGrid('navButtonAdd', "#pages", {
            caption: "",
            title: 'Refresh/Reset Server List',
            buttonicon: 'ui-icon-refresh',
            onClickButton: function () {
                reload();
            },
            position: 'last'
        });

        jQuery('.jqGrid').jqGrid('navButtonAdd', "#pages", {
            caption: "",
            title: 'Replication Status',
            buttonicon: 'ui-icon-clipboard',
            onClickButton: function () {
            },
            position: 'last'
        });

        jQuery('.jqGrid').jqGrid('navButtonAdd', "#pages", {
            caption: "",
            title: 'Available Replication Software',
            buttonicon: 'ui-icon-battery-2',
            onClickButton: function () {
            },
            position: 'last'
        });
        jQuery('.jqGrid').jqGrid('navSeparatorAdd', "#pages", { caption: ' ', sepclass: 'ui-separator' });

        jQuery('.jqGrid').jqGrid('navButtonAdd', "#pages", {
            caption: "",
            title: 'Delete Server',
            buttonicon: 'ui-icon-trash',
            onClickButton: function () {
            },
            position: 'last'
        });
        jQuery('.jqGrid').jqGrid('navButtonAdd', "#pages", {
            caption: "",
            title: 'Modify Server',
            buttonicon: 'ui-icon-pencil',
            onClickButton: function () {
            },
            position: 'last'
        });
        
        jQuery('.jqGrid').jqGrid('navButtonAdd', "#pages", {
            caption: "",
            title: 'Add New Server',
            buttonicon: 'ui-icon-copy',
            onClickButton: function () {
            },
            position: 'last'
        });
        
        jQuery('.jqGrid').jqGrid('navSeparatorAdd', "#pages", { caption: ' ', sepclass: 'ui-separator' });

        $.jgrid.edit = { recreateForm: true };

        $(".jqGrid").jqGrid("setGridParam", { "datatype": "json" });

        reload();

        var jqgrid = "body .ui-jqgrid .ui-jqgrid-htable th div {height:auto;overflow:hidden;padding-right:4px;padding-top:2px;}"
                   + "body .ui-jqgrid .ui-jqgrid-htable th {height:auto;vertical-align:text-top;padding-top:2px;}"
                   + "body .ui-jqgrid tr.jqgrow td { white-space:normal !important; height:auto;vertical-align:text-top;padding-top:2px;word-break:break-all}";

        $("<style type='text/css'>" + jqgrid + "</style>").appendTo('head');

        $(".tr-click").livequery("hover",
            function (e) {
                var curObj = $(this);

                if (e.type == 'mouseenter') {
                } else {
                }
            });
    });

    function load(data) {
        $(".jqGrid").jqGrid("clearGridData", true);
        $(".jqGrid").jqGrid("setGridParam", { datatype: "jsonstring", datastr: data });
        $(".jqGrid").trigger("reloadGrid");

        $(".jqGrid").find(".action").contextmenu({
            target: '#menu',
            onItem: function (context, e) {
                alert($(e.target).text());
            }
        });

        $(".picture").after(" ", "<a id='show-descript' title=' '>Status</a>");
        $(".actions").after(" ", "<a id='show-descript' title=' '>Icon</a>");

        $(".picture").each(function (i, o) {
            $(this).append(" ", "<a id='show-descript' title=' '></a>");
        });

        $(".actions").each(function (i, o) {
            $(this).append(" ", "<a id='show-descript' title=' '></a>");
        });

        // Header title            
        $(".first-head-title").html("Actions Description");
        $(".second-head-title").html("Picture Information");

        $('#show-title').tipTip();
    }

    function dbl(id, selected) {
        if (id != null && id != '') {
            $.post('/Business/ServerService.asmx/SaveParameter', { 'key': 'AccordionId', 'value': id });
        }
    }

    function edits(id) {
        var ret = jQuery("#data").jqGrid('getRowData', id);
    }

    function canceles() {
    }
 </script><table id="x-positin" class="grid" cellpadding="0">
    <tr>
        <td>
            <table cellpadding="0" cellspacing="0" border="0" class="collection"align="center">
                <tr>
                    <td>
                        <table id="data" cellpadding="0" cellspacing="0" border="0" width="100%" class="jqGrid">
                            <tbody>
                                <tr>
                                    <td>
                                    </td>
                                </tr>
                            </tbody>
                        </table>
                    </td>
                </tr>
                <tr>
                    <td>
                        <div id="pages">
                        </div>
                    </td>
                </tr>
            </table>
            <div id="menu" style="display: none;" class="contextMenu">
                <ul style="width: auto">
                    <li style="_width:84px;_float: none;">
                        <a href="#">
                            <img id="createtable" src="/Images/6.6.1.png" alt="Edit Function"/>
                            <span id="createtable-description">
                                Edit Struction
                            </span>                            
                        </a>                               
                    </li>
                    <li>
                        <a href="#">
                            <img id="oldreplication" src="/Images/3.14.1.png" alt="Previous Replication"/>
                            <span id="oldreplication-description">
                                Previous Replication
                            </span>                            
                        </a>                               
                    </li>
                    <li>
                        <a href="#">
                            <img id="replication" src="/Images/6.10.1.png" alt="Replication"/>
                            <span id="replication-description">
                                Replication
                            </span>                            
                        </a>                               
                    </li>
                    <li>
                        <a href="#">
                            <img id="check" src="/Images/5.16.1.png" alt="Status"/>
                            <span id="check-description">
                                Status
                            </span>                            
                        </a>                               
                    </li>
                    <li class="separator">
                    </li>
                    <li>
                        <a href="#">
                            <img id="permission-data" width="18px" height="16px"  src="/Images/allow-events-7.png" alt="Permission Data"/>
                            <span id="permission-data-description">
                                Permission Data
                            </span>                            
                        </a>                               
                    </li>
                    <li>
                        <a href="#">
                            <img id="refesh" src="/Images/3.37.1.png" alt="Refesh"/>
                            <span id="refesh-description">
                                Refesh
                            </span>                            
                        </a>                               
                    </li>
                    <li class="separator">
                    </li>
                    <li>
                        <a href="#">
                            <img id="property" src="/Images/5.68.1.png" alt="Property"/>
                            <span id="property-description">
                                Property
                            </span>
                        </a>
                    </li>
                </ul>
            </div>
        </td>
    </tr>
</table>
