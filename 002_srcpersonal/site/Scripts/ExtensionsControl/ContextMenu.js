// ExtensionsControl/ContextMenu.ascx: its menu on the jQuery ContextMenu r2 plugin.
var contextMenu_menu = null;

// A right-click on the elements named elementsName keeps the element's value in the hidden field and opens the menu of the update panel.
function contextMenu_load(hiddenFieldID, updatePanelID, elementsName, width) {
    $(function () {
        $('[name="' + elementsName + '"]').off('contextmenu').contextMenu(updatePanelID, {
            menuStyle: { width: width },
            onContextMenu: function (e) {
                $('#' + hiddenFieldID).val($(e.currentTarget).val());
                return true;
            },
            onShowMenu: function (e, menu) {
                contextMenu_menu = menu;
                return menu;
            }
        });
    });
}

// Hides the open menu once its item's postback is done.
function contextMenu_hide() {
    if (contextMenu_menu != null) {
        contextMenu_menu.hide();
    }
}
