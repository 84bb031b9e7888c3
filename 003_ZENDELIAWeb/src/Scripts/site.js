// Plain script for the site's pages: Ajax requests carry X-Requested-With, as the actions check.
function xhr(method, url, data, done) {
    var x = new XMLHttpRequest();
    x.open(method, url);
    x.setRequestHeader('X-Requested-With', 'XMLHttpRequest');
    x.onload = function () { if (done) done(x.responseText); };
    x.send(data);
}

// Submits a GET form by Ajax and puts the partial view it returns into the element named target.
function ajaxForm(form, target) {
    xhr('GET', form.action + '?' + new URLSearchParams(new FormData(form)), null, function (t) {
        document.getElementById(target).innerHTML = t;
    });
    return false;
}

// Pictures of the publish and edit forms; picUrls is set by the form.
var picUrls;

function upLoadPic() {
    var data = new FormData();
    data.append('userId', picUrls.userId);
    data.append('filedata', document.getElementById('picFile').files[0]);
    xhr('POST', picUrls.upLoad, data, function (t) {
        // UpLoad writes the picture's id once for each size it saves.
        var name = t.substr(0, t.length / 2) + '.jpg';
        var span = document.createElement('span');
        span.innerHTML = '<img src="/Content/upload/thumbnail/' + name + '" alt="" /><button type="button">删除</button>';
        span.lastChild.onclick = function () { deletePic(this, name); };
        document.getElementById('pics').appendChild(span);
    });
}

function deletePic(button, name) {
    var data = new FormData();
    data.append('id', name);
    data.append('infoid', picUrls.infoId);
    xhr('POST', picUrls.deletePic, data, function () { button.parentNode.remove(); });
}

// Leaving the form without submitting it drops the pictures uploaded for it.
function leaveForm(form, clearUrl) {
    var submitted = false;
    form.addEventListener('submit', function () { submitted = true; });
    window.addEventListener('pagehide', function () { if (!submitted) navigator.sendBeacon(clearUrl); });
}

// Uploads a file for the description and adds the address XhUpload returns to its text.
function xhUpload(input, url, field) {
    var data = new FormData();
    data.append('filedata', input.files[0]);
    xhr('POST', url, data, function (t) {
        var result = new Function('return ' + t)();
        if (result.err) alert(result.err);
        else document.getElementById(field).value += '\n' + result.msg.url;
    });
}
