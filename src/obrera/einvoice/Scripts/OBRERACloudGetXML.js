// An invoice's XML from the tax portal, run by EHOADON_MainBody in the portal's page.
// Answers go back as {Type, Data} through window.chrome.webview.
var OBRERACloudApi = 'https://hoadondientu.gdt.gov.vn:30000/';

function OBRERACloudPost(type, data) {
    window.chrome.webview.postMessage({ Type: type, Data: data });
}

// The portal's answer (a zip) in base64.
function OBRERACloudFetchZip(path, bearer) {
    return fetch(OBRERACloudApi + path, { headers: { Authorization: bearer } })
        .then(function (response) {
            if (!response.ok) throw new Error('HTTP ' + response.status);
            return response.blob();
        })
        .then(function (blob) {
            return new Promise(function (resolve, reject) {
                var reader = new FileReader();
                reader.onload = function () { resolve(reader.result.substring(reader.result.indexOf(',') + 1)); };
                reader.onerror = function () { reject(reader.error); };
                reader.readAsDataURL(blob);
            });
        });
}

// XML: {Key, Content, IsPDF}, Content the zip of the invoice's XML in base64; or Error: {Key, IsPDF,
// Message}. An invoice not among the e-invoices is looked for among the cash-register ones. The
// downloads run one after another, since every missing invoice is asked for at once.
function OBRERACloudGetXML(bearer, nbmst, khhdon, shdon, khmshdon, isPDF) {
    var key = { nbmst: nbmst, khhdon: khhdon, shdon: shdon, khmshdon: khmshdon };
    var query = 'invoices/export-xml?nbmst=' + encodeURIComponent(nbmst) + '&khhdon=' + encodeURIComponent(khhdon)
        + '&shdon=' + shdon + '&khmshdon=' + khmshdon;
    window.OBRERACloudXmlQueue = (window.OBRERACloudXmlQueue || Promise.resolve()).then(function () {
        return OBRERACloudFetchZip('query/' + query, bearer)
            .catch(function () { return OBRERACloudFetchZip('sco-query/' + query, bearer); })
            .then(function (content) {
                OBRERACloudPost('XML', { Key: key, Content: content, IsPDF: isPDF });
            })
            .catch(function (e) {
                OBRERACloudPost('Error', { Key: key, IsPDF: isPDF, Message: 'Không tải được XML (' + e.message + ').' });
            });
    });
}
