// ExtensionsControl/StyleLink.ascx: adds a stylesheet to the page once.
function AppendStylesheet(url) {
    var links = document.getElementsByTagName('link');
    for (var i = 0; i < links.length; i++) {
        if (links[i].getAttribute('href') == url) {
            return;
        }
    }
    var link = document.createElement('link');
    link.rel = 'stylesheet';
    link.href = url;
    document.getElementsByTagName('head')[0].appendChild(link);
}
