// API documentation page: lists the operations of the Swagger document served at /apiv2/docs and
// runs a query with the given API key.
(function () {
    'use strict';

    var docs = document.getElementById('docs');
    var message = document.getElementById('message');

    function element(tag, text, className) {
        var e = document.createElement(tag);
        if (text) { e.textContent = text; }
        if (className) { e.className = className; }
        return e;
    }

    function operationView(basePath, path, method, operation) {
        var box = element('div', null, 'operation');
        var heading = element('h3');
        heading.appendChild(element('span', method, 'method'));
        heading.appendChild(document.createTextNode(basePath + path));
        box.appendChild(heading);
        if (operation.summary) { box.appendChild(element('p', operation.summary)); }
        if (operation.description) { box.appendChild(element('p', operation.description)); }

        var inputs = {};
        (operation.parameters || []).forEach(function (parameter) {
            if (parameter.name === 'X-Api-Key') { return; }
            var label = element('label', parameter.name + ' (' + parameter.in + (parameter.required ? ', required' : '') + ')' + (parameter.description ? ' - ' + parameter.description : ''));
            var input = document.createElement('input');
            label.appendChild(input);
            box.appendChild(label);
            inputs[parameter.name] = { parameter: parameter, input: input };
        });

        var output = element('pre');
        var run = element('button', 'Run');
        run.type = 'button';
        run.addEventListener('click', function () {
            var url = basePath + path;
            var query = [];
            Object.keys(inputs).forEach(function (name) {
                var value = inputs[name].input.value;
                if (!value) { return; }
                if (inputs[name].parameter.in === 'path') {
                    url = url.replace('{' + name + '}', encodeURIComponent(value));
                } else {
                    query.push(encodeURIComponent(name) + '=' + encodeURIComponent(value));
                }
            });
            if (query.length) { url += '?' + query.join('&'); }
            fetch(url, { headers: { 'Accept': 'application/json', 'X-Api-Key': document.getElementById('api-key').value } })
                .then(function (response) { return response.text(); })
                .then(function (text) {
                    try { output.textContent = JSON.stringify(JSON.parse(text), null, 2); } catch (e) { output.textContent = text; }
                })
                .catch(function (error) { output.textContent = error.message; });
        });
        box.appendChild(run);
        box.appendChild(output);
        return box;
    }

    fetch('/apiv2/docs', { headers: { 'Accept': 'application/json' } })
        .then(function (response) { return response.json(); })
        .then(function (document_) {
            var basePath = document_.basePath === '/' ? '' : (document_.basePath || '');
            Object.keys(document_.paths || {}).forEach(function (path) {
                var operations = document_.paths[path];
                Object.keys(operations).forEach(function (method) {
                    docs.appendChild(operationView(basePath, path, method, operations[method]));
                });
            });
            if (!docs.childNodes.length) { message.textContent = 'The API is switched off on this server (Nancy.APIEnabled).'; }
        })
        .catch(function (error) { message.textContent = error.message; });
}());
