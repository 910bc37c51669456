// Home page of the server administration site: shows what the server's JSON API returns for the
// chosen section (as a table for lists of records, else as formatted JSON), with the section's
// forms that change it, and signs out.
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
        Array.prototype.forEach.call(document.querySelectorAll('section[data-for]'), function (section) {
            section.hidden = section.getAttribute('data-for') !== source;
        });
        fetch(source, { credentials: 'same-origin', headers: { 'Accept': 'application/json' } })
            .then(function (response) {
                if (!response.ok) { throw new Error(caption + ': the server answered ' + response.status + '.'); }
                return response.json();
            })
            .then(render)
            .catch(function (error) { content.innerHTML = ''; message.textContent = error.message; });
    }

    // A form's named fields make the JSON body: a checkbox gives true/false, a number field a number
    // (null when empty), a data-list field an array of its comma-separated values and a data-json
    // field its parsed JSON. {name} in a route takes the field name out of the body; data-body sends
    // one field alone as the body.
    function values(form) {
        var body = {};
        Array.prototype.forEach.call(form.elements, function (field) {
            if (!field.name) { return; }
            if (field.type === 'checkbox') { body[field.name] = field.checked; }
            else if (field.type === 'number') { body[field.name] = field.value === '' ? null : Number(field.value); }
            else if (field.hasAttribute('data-list')) { body[field.name] = field.value.split(/[\s,]+/).filter(Boolean); }
            else if (field.hasAttribute('data-json')) { body[field.name] = field.value === '' ? null : JSON.parse(field.value); }
            else { body[field.name] = field.value; }
        });
        return body;
    }

    function route(template, body) {
        return template.replace(/\{(\w+)\}/g, function (match, name) {
            var value = body[name];
            delete body[name];
            return encodeURIComponent(value);
        });
    }

    function send(url, method, body) {
        var options = { method: method, credentials: 'same-origin', headers: { 'Accept': 'application/json' } };
        if (method !== 'GET') {
            options.headers['Content-Type'] = 'application/json';
            options.body = JSON.stringify(body);
        }
        return fetch(url, options).then(function (response) {
            if (!response.ok) { throw new Error(url + ': the server answered ' + response.status + '.'); }
            return response.text();
        }).then(function (text) { return text ? JSON.parse(text) : null; });
    }

    // data-load fills the form's fields (or, with data-from, the named property) from a GET.
    function fill(form) {
        send(route(form.getAttribute('data-load'), values(form)), 'GET').then(function (data) {
            Array.prototype.forEach.call(form.elements, function (field) {
                var value = data ? data[field.getAttribute('data-from') || field.name] : undefined;
                if (!field.name || value === undefined) { return; }
                if (field.type === 'checkbox') { field.checked = !!value; }
                else if (field.hasAttribute('data-list')) { field.value = value.join(', '); }
                else if (field.hasAttribute('data-json')) { field.value = JSON.stringify(value, null, 2); }
                else { field.value = value === null ? '' : value; }
            });
        }).catch(function (error) { message.textContent = error.message; });
    }

    // A form is sent to its data-action with its data-method (POST by default); a submit button's
    // own data-action/data-method take their place; data-confirm asks first.
    Array.prototype.forEach.call(document.querySelectorAll('form[data-action]'), function (form) {
        form.addEventListener('submit', function (event) {
            event.preventDefault();
            var button = event.submitter || {};
            var action = (button.getAttribute && button.getAttribute('data-action')) || form.getAttribute('data-action');
            var method = (button.getAttribute && button.getAttribute('data-method')) || form.getAttribute('data-method') || 'POST';
            var confirmation = button.getAttribute && button.getAttribute('data-confirm');
            if (confirmation && !window.confirm(confirmation)) { return; }
            var body = values(form);
            var url = route(action, body);
            var only = form.getAttribute('data-body');
            send(url, method, only ? body[only] : body)
                .then(function (data) {
                    message.textContent = form.querySelector('legend').textContent + ': done.';
                    if (data !== null) { render(data); }
                })
                .catch(function (error) { message.textContent = error.message; });
        });
        if (form.hasAttribute('data-load')) {
            var button = form.querySelector('button.load');
            if (button) { button.addEventListener('click', function () { fill(form); }); } else { fill(form); }
        }
    });

    Array.prototype.forEach.call(document.querySelectorAll('nav button[data-source]'), function (button) {
        button.addEventListener('click', function () { load(button.getAttribute('data-source'), button.textContent); });
    });

    document.getElementById('logout').addEventListener('click', function () {
        fetch('/api/auth/logout', { credentials: 'same-origin' }).then(function () { window.location.href = '/login'; });
    });

    load('/api/options', 'Server options');
}());
