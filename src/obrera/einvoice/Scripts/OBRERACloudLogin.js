// Login to the tax portal (hoadondientu.gdt.gov.vn), run by EHOADON_MainBody in the portal's own
// page, whose API answers it. Answers go back as {Type, Data} through window.chrome.webview.
var OBRERACloudApi = 'https://hoadondientu.gdt.gov.vn:30000/';

function OBRERACloudPost(type, data) {
    window.chrome.webview.postMessage({ Type: type, Data: data });
}

// Captcha: {Key, Image}. The portal serves the captcha as SVG, which is drawn on a canvas and sent
// as a PNG data URI, the form EHOADON_Captcha reads.
function OBRERACloudGetCaptcha() {
    fetch(OBRERACloudApi + 'captcha')
        .then(function (response) {
            if (!response.ok) throw new Error('HTTP ' + response.status);
            return response.json();
        })
        .then(function (captcha) {
            var image = new Image();
            image.onload = function () {
                var canvas = document.createElement('canvas');
                canvas.width = image.width || 200;
                canvas.height = image.height || 60;
                var context = canvas.getContext('2d');
                context.fillStyle = '#ffffff';
                context.fillRect(0, 0, canvas.width, canvas.height);
                context.drawImage(image, 0, 0, canvas.width, canvas.height);
                OBRERACloudPost('Captcha', { Key: captcha.key, Image: canvas.toDataURL('image/png') });
            };
            image.onerror = function () {
                OBRERACloudPost('Error', { Message: 'Không đọc được mã xác thực của website Tổng Cục Thuế.' });
            };
            image.src = 'data:image/svg+xml;base64,' + btoa(unescape(encodeURIComponent(captcha.content)));
        })
        .catch(function (e) {
            OBRERACloudPost('Error', { Message: 'Không lấy được mã xác thực của website Tổng Cục Thuế (' + e.message + ').' });
        });
}

// Authentication: {Token, Message}; Token is null when the portal refuses the login, and Message
// then gives its reason.
function OBRERACloudLogin(username, password, cvalue, ckey) {
    fetch(OBRERACloudApi + 'security-taxpayer/authenticate', {
        method: 'POST',
        headers: { 'Content-Type': 'application/json' },
        body: JSON.stringify({ username: username, password: password, cvalue: cvalue, ckey: ckey })
    })
        .then(function (response) {
            return response.json()
                .catch(function () { return {}; })
                .then(function (answer) {
                    OBRERACloudPost('Authentication', {
                        Token: response.ok && answer.token ? answer.token : null,
                        Message: answer.message || ('HTTP ' + response.status)
                    });
                });
        })
        .catch(function (e) {
            OBRERACloudPost('Error', { Message: 'Không đăng nhập được website Tổng Cục Thuế (' + e.message + ').' });
        });
}
