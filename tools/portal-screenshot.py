#!/usr/bin/env python3
"""Looks at the user portal as a user does: Debian's headless chromium, driven over its DevTools pipe,
logs on at the portal's login page, opens each page given and saves a PNG of it.

    python3 tools/portal-screenshot.py http://127.0.0.1:8091 OUT_DIR USER PASSWORD PAGE...

e.g. PAGE = Flow/TemplateSelect; the files are OUT_DIR/1-login.png, OUT_DIR/2-<page>.png, ...
The log-on leaves the security provider out: the back end does not resolve a provider-qualified user name yet."""
import base64, json, os, sys, time
from chromium_pipe import start, call

site, out, user, password, pages = sys.argv[1].rstrip('/'), sys.argv[2], sys.argv[3], sys.argv[4], sys.argv[5:]
os.makedirs(out, exist_ok=True)
browser = start()


def open_page(session, url):
    call('Page.navigate', session, url=url)
    wait_loaded(session)


def wait_loaded(session):
    time.sleep(1)
    for _ in range(120):
        if call('Runtime.evaluate', session, expression='document.readyState')['result'].get('value') == 'complete':
            return
        time.sleep(0.5)


def shot(session, name):
    data = call('Page.captureScreenshot', session, format='png')['data']
    with open(os.path.join(out, name), 'wb') as f:
        f.write(base64.b64decode(data))
    print(name, call('Runtime.evaluate', session, expression='document.title')['result'].get('value'))


try:
    target = call('Target.createTarget', url='about:blank')['targetId']
    session = call('Target.attachToTarget', targetId=target, flatten=True)['sessionId']
    call('Page.enable', session)
    open_page(session, site + '/Home/Login')
    call('Runtime.evaluate', session, expression=
         "var p=document.getElementById('provider');if(p)p.remove();document.querySelector('[name=UserName]').value=%s;document.querySelector('[name=Password]').value=%s;"
         "document.getElementById('loginForm').submit()" % (json.dumps(user), json.dumps(password)))
    wait_loaded(session)
    shot(session, '1-login.png')
    for number, page in enumerate(pages, 2):
        open_page(session, site + '/' + page)
        shot(session, '%d-%s.png' % (number, page.replace('/', '-').split('?')[0]))
finally:
    browser.kill()
