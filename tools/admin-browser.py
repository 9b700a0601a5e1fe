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
    """The package tree read, a template created and checked out, a data item and a role added through their panels, checked in, exported."""
    root, tag = 'e4e28a10-960c-4078-bec7-6f9a3f93e940', uuid.uuid4().hex[:6]
    name = 'Expenses ' + tag
    open_page('QControls/GetPackageTree?parentId=' + root, 'package-tree')
    t = form('Package/AddTemplate', [('element[ContainerId]', root), ('element[Name]', name), ('element[Description]', 'made in chromium'),
         ('element[TemplatePatternId]', '00000000-0000-0000-0000-000000000000'), ('element[IsBpmn]', 'false'), ('element[CreateParentPackage]', 'false')], 'template-created')
    template = re.search(r'"id":"([^"]+)"', t).group(1)
    open_page('QControls/GetPackageTree?parentId=' + root, 'package-tree-after')
    open_page('Package/CheckOutPackage?compatibleMode=false&packageId=' + template, 'checked-out')
    items = {}
    for panel, properties, key, value in (('Templates/TemplateDataPanel?packageId=', 'Templates/TemplateDataProperties', 'Data', 'Amount'),
                                          ('Templates/RolePanel?templateId=', 'Templates/RolePanel', 'Roles', 'Approver')):
        form(panel + template, [], key.lower() + '-panel')
        type_into('input[name=Name]', value)
        fields = json.loads(js("JSON.stringify([...document.querySelectorAll('input[name]')].filter(i => i.value && i.type != 'checkbox').map(i => ['element.' + i.name, i.value]))"))
        reply = json.loads(form(properties.replace('RolePanel', 'TemplateRoleProperties'), [('containerId', template)] + fields, key.lower() + '-properties'))
        items[key] = [reply.get('element', reply)]
    working_copy = json.dumps(dict(Id=template, Name=name, **items))
    form('Package/UpdateTemplateTemp', [('packageItem', working_copy), ('json', working_copy)], 'working-copy-saved')
    open_page('Templates/DataList?templateId=' + template, 'data-list')
    open_page('Templates/RoleList?templateId=' + template, 'role-list')
    open_page('Package/CheckInPackageFromTemp?comment=From+chromium&packageId=' + template, 'checked-in')
    exported = js("fetch('/Package/ExportPackageFile?packageFileName=export&downloadFormat=Xml&isRecursive=false&gZipCompress=false&packageId=%s').then(r => r.text())" % template)
    js("document.body.innerText = %s" % json.dumps('Export of %s: %d characters, holds Amount: %s, Approver: %s\n%s' % (
        name, len(exported), '<Name>Amount</Name>' in exported, '<Name>Approver</Name>' in exported, exported[:1500])))
    shot('exported')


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
