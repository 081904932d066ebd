// One page of the tax portal's invoice list, run by EHOADON_MainBody in the portal's page.
// Answers go back as {Type, Data} through window.chrome.webview.
var OBRERACloudApi = 'https://hoadondientu.gdt.gov.vn:30000/';

function OBRERACloudPost(type, data) {
    window.chrome.webview.postMessage({ Type: type, Data: data });
}

// The portal's lists of a month window, asked one after another: for purchases (type 0) the
// e-invoices issued with a code, those received without one, and the cash-register ones; for
// sales (type 1) the e-invoices and the cash-register ones.
function OBRERACloudQueries(type) {
    if (type == 1) {
        return [['query/invoices/sold', ''], ['sco-query/invoices/sold', '']];
    }
    return [['query/invoices/purchase', ';ttxly==5'], ['query/invoices/purchase', ';ttxly==6'], ['sco-query/invoices/purchase', ';ttxly==8']];
}

// The portal's time (tdlap, in UTC) as local yyyy-MM-ddTHH:mm:ss, the invoice date HoaDon keeps.
function OBRERACloudDate(value) {
    var date = new Date(value);
    if (!value || isNaN(date)) return null;
    function pad(n) { return ('0' + n).slice(-2); }
    return date.getFullYear() + '-' + pad(date.getMonth() + 1) + '-' + pad(date.getDate())
        + 'T' + pad(date.getHours()) + ':' + pad(date.getMinutes()) + ':' + pad(date.getSeconds());
}

// Invoice: {Invoices, State}. state is '' for the window's first page, else the State the last
// answer gave: "<list>|<portal's paging state>". State is '' once the window's last list has ended.
function OBRERACloudGetInvoice(type, bearer, state, from, to, size) {
    var queries = OBRERACloudQueries(type);
    var list = 0, page = '';
    if (state) {
        list = parseInt(state.substring(0, state.indexOf('|')));
        page = state.substring(state.indexOf('|') + 1);
    }
    var url = OBRERACloudApi + queries[list][0] + '?sort=tdlap:desc,khmshdon:asc,shdon:desc&size=' + size
        + '&search=tdlap=ge=' + from + 'T00:00:00;tdlap=le=' + to + 'T23:59:59' + queries[list][1]
        + (page ? '&state=' + encodeURIComponent(page) : '');
    fetch(url, { headers: { Authorization: bearer } })
        .then(function (response) {
            if (!response.ok) throw new Error('HTTP ' + response.status);
            return response.json();
        })
        .then(function (answer) {
            var datas = answer.datas || [];
            var next = answer.state && datas.length > 0 ? list + '|' + answer.state : (list + 1 < queries.length ? (list + 1) + '|' : '');
            OBRERACloudPost('Invoice', {
                Invoices: datas.map(function (x) {
                    return {
                        nbmst: x.nbmst, nbten: x.nbten, nmmst: x.nmmst, nmten: x.nmten,
                        khmshdon: x.khmshdon, khhdon: x.khhdon, shdon: x.shdon, ngayhd: OBRERACloudDate(x.tdlap),
                        tgtcthue: x.tgtcthue, tgtthue: x.tgtthue, tgtttbso: x.tgtttbso
                    };
                }),
                State: next
            });
        })
        .catch(function (e) {
            OBRERACloudPost('Error', { Message: 'Không lấy được danh sách hóa đơn từ website Tổng Cục Thuế (' + e.message + ').' });
        });
}
