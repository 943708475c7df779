// View/Processing.ascx: shows #processing while an UpdatePanel postback runs.
window.addEventListener('load', function () {
    var manager = Sys.WebForms.PageRequestManager.getInstance();
    var box = document.getElementById('processing');
    manager.add_beginRequest(function () { box.style.display = 'block'; });
    manager.add_endRequest(function () { box.style.display = 'none'; });
});
