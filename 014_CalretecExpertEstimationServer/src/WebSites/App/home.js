// Home page of the server administration site: shows what the server's JSON API returns for the
// chosen section (as a table for lists of records, else as formatted JSON) and signs out.
(function () {
    'use strict';

    var content = document.getElementById('content');
    var title = document.getElementById('title');
    var message = document.getElementById('message');

    function cell(value) {
        var td = document.createElement('td');
        td.textContent = value === null || value === undefined ? '' : (typeof value === 'object' ? JSON.stringify(value) : String(value));
        return td;
    }

    function table(rows) {
        var columns = [];
        rows.forEach(function (row) {
            Object.keys(row).forEach(function (key) { if (columns.indexOf(key) < 0) { columns.push(key); } });
        });
        var element = document.createElement('table');
        var head = element.insertRow();
        columns.forEach(function (column) {
            var th = document.createElement('th');
            th.textContent = column;
            head.appendChild(th);
        });
        rows.forEach(function (row) {
            var tr = element.insertRow();
            columns.forEach(function (column) { tr.appendChild(cell(row[column])); });
        });
        return element;
    }

    // A list of records, or an object holding one (e.g. { Groups: [...] }), is shown as a table.
    function render(data) {
        content.innerHTML = '';
        var list = Array.isArray(data) ? data : null;
        if (!list && data && typeof data === 'object') {
            Object.keys(data).forEach(function (key) {
                if (!list && Array.isArray(data[key]) && data[key].length && typeof data[key][0] === 'object') { list = data[key]; }
            });
        }
        if (list && list.length && typeof list[0] === 'object') {
            content.appendChild(table(list));
        }
        var pre = document.createElement('pre');
        pre.textContent = JSON.stringify(data, null, 2);
        content.appendChild(pre);
    }

    function load(source, caption) {
        title.textContent = caption;
        message.textContent = '';
        fetch(source, { credentials: 'same-origin', headers: { 'Accept': 'application/json' } })
            .then(function (response) {
                if (!response.ok) { throw new Error(caption + ': the server answered ' + response.status + '.'); }
                return response.json();
            })
            .then(render)
            .catch(function (error) { content.innerHTML = ''; message.textContent = error.message; });
    }

    Array.prototype.forEach.call(document.querySelectorAll('nav button[data-source]'), function (button) {
        button.addEventListener('click', function () { load(button.getAttribute('data-source'), button.textContent); });
    });

    document.getElementById('logout').addEventListener('click', function () {
        fetch('/api/auth/logout', { credentials: 'same-origin' }).then(function () { window.location.href = '/login'; });
    });

    load('/api/options', 'Server options');
}());
