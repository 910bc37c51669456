// Sign-in page of the server administration site. The password is sent encrypted with the server's
// public key (RSA, PKCS#1 v1.5 padding, base64), which the server decrypts with its private key.
(function () {
    'use strict';

    var message = document.getElementById('message');

    function base64ToBytes(text) {
        var binary = atob(text);
        var bytes = new Uint8Array(binary.length);
        for (var i = 0; i < binary.length; i++) { bytes[i] = binary.charCodeAt(i); }
        return bytes;
    }

    function bytesToBase64(bytes) {
        var binary = '';
        for (var i = 0; i < bytes.length; i++) { binary += String.fromCharCode(bytes[i]); }
        return btoa(binary);
    }

    // Reads one DER element at offset: returns its tag, the start of its content and its length.
    function readDer(bytes, offset) {
        var tag = bytes[offset];
        var length = bytes[offset + 1];
        var start = offset + 2;
        if (length & 0x80) {
            var count = length & 0x7f;
            length = 0;
            for (var i = 0; i < count; i++) { length = length * 256 + bytes[start + i]; }
            start += count;
        }
        return { tag: tag, start: start, length: length, end: start + length };
    }

    function bytesToBigInt(bytes) {
        var hex = '';
        for (var i = 0; i < bytes.length; i++) { hex += ('0' + bytes[i].toString(16)).slice(-2); }
        return BigInt('0x' + (hex || '0'));
    }

    // SubjectPublicKeyInfo: SEQUENCE { SEQUENCE { algorithm }, BIT STRING { SEQUENCE { n, e } } }
    function parsePublicKey(pem) {
        var der = base64ToBytes(pem.replace(/-----[^-]+-----/g, '').replace(/\s+/g, ''));
        var spki = readDer(der, 0);
        var algorithm = readDer(der, spki.start);
        var bitString = readDer(der, algorithm.end);
        var rsaKey = readDer(der, bitString.start + 1);
        var modulus = readDer(der, rsaKey.start);
        var exponent = readDer(der, modulus.end);
        var modulusBytes = der.slice(modulus.start, modulus.end);
        while (modulusBytes.length > 0 && modulusBytes[0] === 0) { modulusBytes = modulusBytes.slice(1); }
        return { n: bytesToBigInt(modulusBytes), e: bytesToBigInt(der.slice(exponent.start, exponent.end)), size: modulusBytes.length };
    }

    function modPow(base, exponent, modulus) {
        var result = 1n;
        base %= modulus;
        while (exponent > 0n) {
            if (exponent & 1n) { result = (result * base) % modulus; }
            base = (base * base) % modulus;
            exponent >>= 1n;
        }
        return result;
    }

    function encrypt(key, text) {
        var data = new TextEncoder().encode(text);
        var k = key.size;
        if (data.length > k - 11) { throw new Error('The password is too long.'); }
        var block = new Uint8Array(k);
        block[1] = 2;
        var padding = new Uint8Array(k - data.length - 3);
        crypto.getRandomValues(padding);
        for (var i = 0; i < padding.length; i++) {
            while (padding[i] === 0) { padding[i] = crypto.getRandomValues(new Uint8Array(1))[0]; }
        }
        block.set(padding, 2);
        block.set(data, k - data.length);
        var cipher = modPow(bytesToBigInt(block), key.e, key.n).toString(16);
        while (cipher.length < k * 2) { cipher = '0' + cipher; }
        var out = new Uint8Array(k);
        for (var j = 0; j < k; j++) { out[j] = parseInt(cipher.substr(j * 2, 2), 16); }
        return bytesToBase64(out);
    }

    function finish(response) {
        return response.json().catch(function () { return {}; }).then(function (body) {
            if (response.ok && body.Success) {
                window.location.href = '/';
            } else {
                message.textContent = body.Message || 'Sign in failed.';
            }
        });
    }

    document.getElementById('login-form').addEventListener('submit', function (event) {
        event.preventDefault();
        message.textContent = '';
        fetch('/api/auth/get-public-key', { credentials: 'same-origin' })
            .then(function (response) { return response.text(); })
            .then(function (pem) {
                var body = JSON.stringify({
                    Domain: document.getElementById('domain').value,
                    Username: document.getElementById('username').value,
                    Password: encrypt(parsePublicKey(pem), document.getElementById('password').value)
                });
                return fetch('/api/auth/manual-login', {
                    method: 'POST', credentials: 'same-origin', body: body,
                    headers: { 'Content-Type': 'application/json' }
                });
            })
            .then(finish)
            .catch(function (error) { message.textContent = error.message; });
    });

    document.getElementById('windows-login').addEventListener('click', function () {
        message.textContent = '';
        fetch('/api/auth/windows-login', { method: 'POST', credentials: 'same-origin', body: '{}', headers: { 'Content-Type': 'application/json' } })
            .then(finish)
            .catch(function (error) { message.textContent = error.message; });
    });
}());
