#!/usr/bin/env python3
"""Drives an admin site as a user does: Debian's headless chromium, over its DevTools pipe, logs on at the
site's login page (typing, clicking), then runs the site's steps; each step saves a PNG and prints the page's text.

    python3 tools/admin-browser.py organization http://127.0.0.1:8091 OUT_DIR
    python3 tools/admin-browser.py system http://127.0.0.1:8092 OUT_DIR
    python3 tools/admin-browser.py designer http://127.0.0.1:8091 OUT_DIR

Where no page of the site holds the form of a JSON action (the site's scripts are absent), a plain HTML form
of the action's fields is added to the page, filled by typing and sent by a click."""
import base64, json, os, re, sys, time, uuid
from chromium_pipe import start, call

steps, site, out = sys.argv[1], sys.argv[2].rstrip('/'), sys.argv[3]
os.makedirs(out, exist_ok=True)
browser = start()
S = [None]
count = [0]

def js(expr):
    return call('Runtime.evaluate', S[0], expression=expr, awaitPromise=True)['result'].get('value')

def wait_loaded():
    time.sleep(1.5)
    for _ in range(120):
        if js('document.readyState') == 'complete':
            return
        time.sleep(0.5)

def shot(name):
    count[0] += 1
    data = call('Page.captureScreenshot', S[0], format='png')['data']
    f = '%02d-%s.png' % (count[0], name)
    open(os.path.join(out, f), 'wb').write(base64.b64decode(data))
    text = js('document.body ? document.body.innerText : ""') or ''
    print('== %s  [%s]  %s\n%s\n' % (f, js('location.pathname+location.search'), js('document.title'), text[:700]))
    return text

def open_page(path, name):
    call('Page.navigate', S[0], url=site + '/' + path)
    wait_loaded()
    return shot(name)

def type_into(selector, value):
    js("var e=document.querySelector(%s);e.focus();e.value='';" % json.dumps(selector))
    call('Input.insertText', S[0], text=value)

def click(selector, name):
    box = js("var r=document.querySelector(%s).getBoundingClientRect();JSON.stringify([r.x+r.width/2,r.y+r.height/2])" % json.dumps(selector))
    x, y = json.loads(box)
    for kind in ('mousePressed', 'mouseReleased'):
        call('Input.dispatchMouseEvent', S[0], type=kind, x=x, y=y, button='left', clickCount=1)
    wait_loaded()
    return shot(name)

def form(action, fields, name):
    """A plain HTML form of the action's fields on the current page, filled by typing and sent by a click."""
    js("document.body.insertAdjacentHTML('beforeend', %s)" % json.dumps(
        '<form id="f" method="post" action="%s">' % (site + '/' + action) +
        ''.join('<input name="%s">' % k for k, _ in fields) +
        '<button id="send" type="submit">Send</button></form>'))
    for i, (k, v) in enumerate(fields):
        type_into('#f input:nth-of-type(%d)' % (i + 1), v)
    return click('#send', name)

def organization():
    """The organization tree read, two nodes created, one moved into the other, a user created and moved, a role saved and given on a node."""
    root = '11111111-1111-1111-1111-111111111111'
    tag = uuid.uuid4().hex[:6]
    tree = open_page('OrganizationNode/GetOrganizationTree', 'organization-tree')
    t = form('OrganizationNode/Create', [('parentId', root), ('name', 'Sales ' + tag)], 'node-created')
    sales = re.search(r'"nodeId":"([^"]+)"', t).group(1)
    open_page('Home/Index', 'home')
    t = form('OrganizationNode/Create', [('parentId', root), ('name', 'Regions ' + tag)], 'second-node-created')
    regions = re.search(r'"nodeId":"([^"]+)"', t).group(1)
    open_page('Home/Index', 'home')
    form('OrganizationNode/Move', [('nodeId', sales), ('destinationNodeId', regions)], 'node-moved')
    open_page('OrganizationNode/GetOrganizationNodeTree?nodeId=' + regions, 'regions-subtree')
    open_page('Home/Index', 'home')
    t = form('Member/CreateUser', [('nodeId', sales), ('name', 'Ulla ' + tag), ('loginName', 'ulla' + tag)], 'user-created')
    user = re.search(r'"userId":"([^"]+)"', t, re.I).group(1)
    open_page('OrganizationNode/GetMembers?nodeId=' + sales, 'sales-members')
    open_page('Home/Index', 'home')
    form('Member/Move', [('members', user), ('destinationNodeId', regions)], 'user-moved')
    open_page('OrganizationNode/GetMembers?nodeId=' + regions, 'regions-members')
    open_page('OrganizationNode/GetMembers?nodeId=' + sales, 'sales-members-after')
    open_page('SecurityRole/ShowSecurityRoleProperties', 'new-role-form')
    type_into('input[name=Name]', 'Reviewers ' + tag); type_into('input[name=Description]', 'Read the sales node')
    t = click('#securityRole button', 'role-saved')
    role = re.search(r'"id":"([^"]+)"', t).group(1)
    open_page('Home/Index', 'home')
    form('OrganizationNode/SaveOrganizationNodeConfiguration', [('nodeConfiguration.NodeId', sales), ('nodeConfiguration.Name', 'Sales ' + tag),
         ('permissions[0].Id', role), ('permissions[0].Name', 'Reviewers ' + tag),
         ('permissions[0].SecurityOperationsAllowed[0].ItemId', sales), ('permissions[0].SecurityOperationsAllowed[0].Operation', 'Read')], 'role-given')
    open_page('OrganizationNode/ShowOrganizationNodeProperties?nodeId=' + sales, 'node-properties')
    open_page('SecurityRole/ShowSecurityRoles', 'roles')


def designer():
    """From the main page by its links and buttons: a package and a template in it, checked out, two data items, a role,
    a stage and a validation added, checked in; a version made; the package's history; the package exported and imported
    into another; the template's item lists; a template with an empty name refused with the site's message."""
    tag = uuid.uuid4().hex[:6]
    package, template = 'Claims ' + tag, 'Expenses ' + tag
    call('Browser.setDownloadBehavior', behavior='allow', downloadPath=os.path.abspath(out), eventsEnabled=True)

    def tree():
        # the main page's script fills the package tree from its JSON after the page has loaded
        for _ in range(60):
            if js("!!document.querySelector('#packageTree a')"): return
            time.sleep(0.5)

    def item(name, shot_name):
        tree()
        link = '#packageTree a[data-name=%s]' % json.dumps(name)
        js("document.querySelector(%s).scrollIntoView({block: 'center'})" % json.dumps(link))
        return click(link, shot_name)

    def back(shot_name):
        # the browser's Back button, after an operation that answers with its JSON reply
        js('history.back()')
        wait_loaded()
        return shot(shot_name)

    def new_item(link, name, shot_name):
        click(link, shot_name + '-panel')
        type_into('input[name="element[Name]"]', name)
        click('#save', shot_name)
        return click('#open', shot_name + '-page')

    def add(button, name, shot_name):
        click(button, shot_name + '-panel')
        type_into('input[name="element[Name]"]', name)
        t = click('#save', shot_name)
        click('#open', 'template-page') if js("!!document.querySelector('#open')") else back('template-page')
        return t

    tree()
    click('#packageTree a', 'root-page')
    new_item('#newPackage', package, 'package-created')
    click('#newTemplate', 'template-panel')
    click('#save', 'empty-name-refused')
    type_into('input[name="element[Name]"]', template)
    click('#save', 'template-created')
    click('#open', 'template-page')
    click('#checkOut', 'checked-out')
    back('template-page')
    add('#addData', 'Amount', 'data-added')
    add('#addData', 'Approved', 'second-data-added')
    add('#addRole', 'Approver', 'role-added')
    add('#addStage', 'Review', 'stage-added')
    add('#addValidation', 'Amount is positive', 'validation-added')
    click('#dataList', 'data-list')
    click('#back', 'template-page')
    click('#roleList', 'role-list')
    click('#back', 'template-page')
    click('#stageList', 'stage-list')
    click('#back', 'template-page')
    type_into('#checkIn input[name=comment]', 'From chromium')
    click('#checkIn button', 'checked-in')
    back('template-page')
    click('#history button', 'template-history')
    back('template-page')
    new_item('#newVersion', 'Second ' + tag, 'version-created')
    type_into('#checkIn input[name=comment]', 'Second version')
    click('#checkIn button', 'version-checked-in')
    back('version-page')
    click('#main', 'main-page-after')
    item(package, 'package-page')
    click('#history button', 'package-history')
    back('package-page')
    click('#export button', 'export-panel')
    click('#exportFile', 'exported')
    time.sleep(2)
    exported = [f for f in os.listdir(out) if f.upper().endswith('.QPKG')]
    print('exported files:', exported)
    back('package-page')
    click('#main', 'main-page')
    tree()
    click('#packageTree a', 'root-page')
    new_item('#newPackage', 'Imported ' + tag, 'second-package-created')
    click('#import button', 'import-panel')
    node = call('DOM.querySelector', S[0], nodeId=call('DOM.getDocument', S[0])['root']['nodeId'], selector='#importPackage input[type=file]')['nodeId']
    call('DOM.setFileInputFiles', S[0], nodeId=node, files=[os.path.join(os.path.abspath(out), exported[0])])
    click('#importFile', 'imported')
    back('import-panel')
    back('second-package-page')
    click('#main', 'main-page-after-import')
    item(template, 'template-page')
    for link in ('#botList', '#eventHandlerList', '#integrationList', '#validationList', '#workletList'):
        click(link, link[1:])
        back('template-page')
    type_into('#webServiceSource input', site.rsplit(':', 1)[0] + ':8096/WebLists.asmx?WSDL')
    click('#webServiceSource button', 'web-service-methods')


def system():
    """A tenant created, a system parameter changed, an SMTP sender saved, a made-up licence file refused."""
    tag = uuid.uuid4().hex[:6]
    def saved(selector='form'):
        for _ in range(40):
            t = js("var f=document.querySelector(%s);f&&f.getAttribute('data-saved')" % json.dumps(selector))
            if t: return t
            time.sleep(0.5)
    def select(selector, value):
        js("var s=document.querySelector(%s);s.value=%s;s.dispatchEvent(new Event('change'))" % (json.dumps(selector), json.dumps(value)))
    # tenant
    open_page('Settings/ShowTenantList', 'tenants-before')
    open_page('Settings/ShowTenant?tenantId=00000000-0000-0000-0000-000000000000&readOnly=false', 'new-tenant-form')
    for name, value in [('Name', 'Tenant' + tag), ('lblOrganizationName', 'Org ' + tag), ('securityProviderDomain', 'FENNORIX'), ('lblAdministratorName', 'Admin ' + tag),
                        ('lblAdministratorEmail', 'admin@example.org'), ('lblAdministratorUserName', 'admin' + tag), ('lblWebServerName', '127.0.0.1'), ('lblWebsiteVirtualDirectoryName', 'Fennorix')]:
        type_into('[name=%s]' % name, value)
    select('[name=lblOrganizationLanguage]', 'en-US'); select('[name=lblOrganizationTimeZone]', 'Europe/Helsinki')
    js("document.querySelector('[name=IsActive]').click()")
    click('form button', 'tenant-form-sent')
    print('tenant saved:', saved())
    open_page('Settings/ShowTenantList', 'tenants-after')
    # system parameter
    open_page('SystemParameters/ShowSystemParameters', 'system-parameters')
    open_page('SystemParameters/ShowSystemParameter?systemParameterName=SmtpFromAddress&readOnly=false', 'parameter-form')
    js("var b=document.querySelector('[name=UseDefaultValue]');if(b&&b.checked)b.click()")
    type_into('[name=DefaultValue]:not([type=hidden])', 'mailer' + tag + '@example.org')
    click('form button', 'parameter-sent')
    print('parameter saved:', saved())
    open_page('SystemParameters/ShowSystemParameter?systemParameterName=SmtpFromAddress&readOnly=true', 'parameter-after')
    # SMTP sender
    open_page('NotificationSenders/ShowNotificationSender?isReadOnly=false&notificationSenderId=00000000-0000-0000-0000-000000000000', 'new-sender-form')
    select('[name=Type]', 'GenericSmtp')
    # what the sender type button's script does: the type's configuration panel is loaded into the page
    js("fetch('/NotificationSenders/ShowNotificationSenderConfiguration?type=GenericSmtp&senderConfiguration=&isReadOnly=false',{credentials:'same-origin'}).then(r=>r.text()).then(h=>{document.body.insertAdjacentHTML('beforeend',h);return 1})")
    shot('smtp-configuration-loaded')
    forms = 'form:not([data-module=modNotificationSender])'
    for name, value in [('Host', '127.0.0.1'), ('Port', '2525'), ('UserName', 'mailer'), ('Password', 'secret' + tag)]:
        if js("!!document.querySelector(%s)" % json.dumps(forms + ' [name=%s]' % name)):
            type_into(forms + ' [name=%s]' % name, value)
    click(forms + ' button', 'smtp-configuration-applied')
    type_into('[name=headerTitle]', 'Mail' + tag)
    js("var c=document.querySelector('[name=Enabled]');if(!c.checked)c.click()")
    click('form[data-module=modNotificationSender] button', 'sender-sent')
    print('sender saved:', saved('form[data-module=modNotificationSender]'))
    open_page('NotificationSenders/ShowNotificationSenders', 'senders-after')
    # licence
    open_page('License/ShowLicenseViewer', 'licences')
    open(os.path.join(out, 'license.json'), 'w').write('{"Organization":"Fennorix","LicenseType":"Unlimited","Users":1000,"Signature":"AAAA"}')
    js("document.body.insertAdjacentHTML('beforeend','<form id=\"lic\" method=\"post\" enctype=\"multipart/form-data\" action=\"/License/AddLicense\"><input type=\"file\" name=\"licenseFile\"><button id=\"up\">Upload</button></form>')")
    node = call('DOM.querySelector', S[0], nodeId=call('DOM.getDocument', S[0])['root']['nodeId'], selector='#lic input')['nodeId']
    call('DOM.setFileInputFiles', S[0], nodeId=node, files=[os.path.join(out, 'license.json')])
    click('#up', 'licence-refused')
    open_page('License/ShowLicenseViewer', 'licences-after')


try:
    target = call('Target.createTarget', url='about:blank')['targetId']
    S[0] = call('Target.attachToTarget', targetId=target, flatten=True)['sessionId']
    call('Page.enable', S[0]); call('DOM.enable', S[0])
    open_page('Home/Login', 'login-page')
    type_into('#UserName', 'administrator'); type_into('#Password', 'Fennorix.2026')
    click('#submit' if steps != 'designer' else '#loginButton', 'logged-on')
    {'organization': organization, 'system': system, 'designer': designer}[steps]()
finally:
    browser.kill()
