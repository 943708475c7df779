// Stand-in for the jQuery "ContextMenu r2" plugin (jquery.contextmenu.r2.js), which no package registry serves.
// Only what ~/Scripts/ExtensionsControl/ContextMenu.js calls: $(elements).contextMenu(menuID, { menuStyle, onContextMenu, onShowMenu }),
// which shows a copy of the list in the element menuID at the pointer on a right-click.
(function ($) {
    var shown = null;

    $.fn.contextMenu = function (menuID, settings) {
        return this.on('contextmenu', function (e) {
            if (!settings.onContextMenu(e)) {
                return true;
            }
            if (shown != null) {
                shown.remove();
            }
            shown = $('<div></div>').css({ position: 'absolute', left: e.pageX, top: e.pageY, background: '#fff', border: '1px solid #999' })
                .css(settings.menuStyle).append($('#' + menuID).find('ul').first().clone()).appendTo('body');
            settings.onShowMenu(e, shown).show();
            return false;
        });
    };
})(jQuery);
