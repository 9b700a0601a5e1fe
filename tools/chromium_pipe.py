"""Debian's headless chromium driven over its DevTools pipe, for the tools that use the sites as a user does
(admin-browser.py, portal-screenshot.py): start() runs it, call() sends one DevTools method (to a page's
session when given) and answers its result."""
import json, os, subprocess, tempfile

to_browser_w, reader, next_id, buffer = None, None, [0], b''


def start():
    global to_browser_w, reader
    to_browser_r, to_browser_w = os.pipe()
    from_browser_r, from_browser_w = os.pipe()
    browser = subprocess.Popen(
        ['/usr/lib/chromium/chromium', '--headless', '--no-sandbox', '--disable-gpu', '--remote-debugging-pipe', '--window-size=1280,900',
         '--user-data-dir=' + tempfile.mkdtemp(), 'about:blank'],
        close_fds=False, stdin=subprocess.DEVNULL, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL,
        preexec_fn=lambda: [os.dup2(fd, target) for fd, target in ((os.dup(to_browser_r), 3), (os.dup(from_browser_w), 4))])
    reader = os.fdopen(from_browser_r, 'rb')
    return browser


def call(method, session=None, **params):
    global buffer
    next_id[0] += 1
    message = {'id': next_id[0], 'method': method, 'params': params}
    if session:
        message['sessionId'] = session
    os.write(to_browser_w, json.dumps(message).encode() + b'\0')
    while True:
        while b'\0' not in buffer:
            buffer += reader.read1(65536)
        raw, buffer = buffer.split(b'\0', 1)
        reply = json.loads(raw)
        if reply.get('id') == next_id[0]:
            if 'error' in reply:
                raise RuntimeError(method + ': ' + str(reply['error']))
            return reply.get('result', {})
