// An invoice's detail from the tax portal, laid out in the portal's page as its printed form, which
// EHOADON_MainBody then prints to PDF. Answers go back as {Type, Data} through window.chrome.webview.
var OBRERACloudApi = 'https://hoadondientu.gdt.gov.vn:30000/';

function OBRERACloudPost(type, data) {
    window.chrome.webview.postMessage({ Type: type, Data: data });
}

function OBRERACloudFetchDetail(path, bearer) {
    return fetch(OBRERACloudApi + path, { headers: { Authorization: bearer } })
        .then(function (response) {
            if (!response.ok) throw new Error('HTTP ' + response.status);
            return response.json();
        });
}

// The printed form: seller, buyer, lines and totals. It is the only thing printed, and is not
// shown on screen.
function OBRERACloudPrintForm(d) {
    function text(value) {
        return String(value == null ? '' : value).replace(/[&<>"]/g, function (c) {
            return { '&': '&amp;', '<': '&lt;', '>': '&gt;', '"': '&quot;' }[c];
        });
    }
    function number(value) {
        return value == null || value === '' ? '' : Number(value).toLocaleString('vi-VN');
    }
    var lines = (d.hdhhdvu || []).map(function (x, i) {
        return '<tr><td>' + (x.stt || i + 1) + '</td><td>' + text(x.ten) + '</td><td>' + text(x.dvtinh) + '</td><td class="n">' + number(x.sluong)
            + '</td><td class="n">' + number(x.dgia) + '</td><td class="n">' + number(x.thtien) + '</td><td>' + text(x.ltsuat || x.tsuat) + '</td></tr>';
    }).join('');
    var date = new Date(d.tdlap);
    var form = document.getElementById('OBRERACloudPrint') || document.body.appendChild(document.createElement('div'));
    form.id = 'OBRERACloudPrint';
    form.innerHTML = '<style>@media screen { #OBRERACloudPrint { display: none; } }'
        + ' @media print { body > *:not(#OBRERACloudPrint) { display: none !important; } }'
        + ' #OBRERACloudPrint { font: 12px Arial, sans-serif; } #OBRERACloudPrint table { width: 100%; border-collapse: collapse; }'
        + ' #OBRERACloudPrint td, #OBRERACloudPrint th { border: 1px solid #000; padding: 3px; } #OBRERACloudPrint .n { text-align: right; }</style>'
        + '<h2 style="text-align:center">HÓA ĐƠN ĐIỆN TỬ</h2>'
        + '<p style="text-align:center">Ký hiệu mẫu số: ' + text(d.khmshdon) + ' - Ký hiệu: ' + text(d.khhdon) + ' - Số: ' + text(d.shdon)
        + (isNaN(date) ? '' : ' - Ngày ' + date.getDate() + ' tháng ' + (date.getMonth() + 1) + ' năm ' + date.getFullYear()) + '</p>'
        + '<p>Đơn vị bán hàng: <b>' + text(d.nbten) + '</b><br>Mã số thuế: ' + text(d.nbmst) + '<br>Địa chỉ: ' + text(d.nbdchi) + '</p>'
        + '<p>Đơn vị mua hàng: <b>' + text(d.nmten) + '</b><br>Mã số thuế: ' + text(d.nmmst) + '<br>Địa chỉ: ' + text(d.nmdchi) + '</p>'
        + '<table><tr><th>STT</th><th>Tên hàng hóa, dịch vụ</th><th>Đơn vị tính</th><th>Số lượng</th><th>Đơn giá</th><th>Thành tiền</th><th>Thuế suất</th></tr>'
        + lines
        + '<tr><td colspan="5">Cộng tiền hàng</td><td class="n">' + number(d.tgtcthue) + '</td><td></td></tr>'
        + '<tr><td colspan="5">Tiền thuế GTGT</td><td class="n">' + number(d.tgtthue) + '</td><td></td></tr>'
        + '<tr><td colspan="5"><b>Tổng cộng tiền thanh toán</b></td><td class="n"><b>' + number(d.tgtttbso) + '</b></td><td></td></tr></table>'
        + '<p>Số tiền viết bằng chữ: ' + text(d.tgtttbchu) + '</p>';
}

// QRCode: {Key} once the printed form is in the page; or Error: {Key, IsPDF, Message}. An invoice
// not among the e-invoices is looked for among the cash-register ones.
function OBRERACloudGetQRCode(bearer, nbmst, khhdon, shdon, khmshdon) {
    var key = { nbmst: nbmst, khhdon: khhdon, shdon: shdon, khmshdon: khmshdon };
    var query = 'invoices/detail?nbmst=' + encodeURIComponent(nbmst) + '&khhdon=' + encodeURIComponent(khhdon)
        + '&shdon=' + shdon + '&khmshdon=' + khmshdon;
    OBRERACloudFetchDetail('query/' + query, bearer)
        .catch(function () { return OBRERACloudFetchDetail('sco-query/' + query, bearer); })
        .then(function (detail) {
            OBRERACloudPrintForm(detail);
            OBRERACloudPost('QRCode', { Key: key });
        })
        .catch(function (e) {
            OBRERACloudPost('Error', { Key: key, IsPDF: true, Message: 'Không lấy được hóa đơn (' + e.message + ').' });
        });
}
