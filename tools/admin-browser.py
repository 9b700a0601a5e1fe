#!/usr/bin/env python3
"""Drives an admin site as a user does: Debian's headless chromium, over its DevTools pipe, logs on at the
site's login page (typing, clicking), then runs the site's steps; each step saves a PNG and prints the page's text.

    python3 tools/admin-browser.py organization http://127.0.0.1:8091 OUT_DIR
    python3 tools/admin-browser.py organization-settings http://127.0.0.1:8091 OUT_DIR   (its Settings steps alone)
    python3 tools/admin-browser.py organization-work-queue http://127.0.0.1:8091 OUT_DIR
    python3 tools/admin-browser.py system http://127.0.0.1:8092 OUT_DIR
    python3 tools/admin-browser.py system-default-sender http://127.0.0.1:8092 OUT_DIR [PORT]
    python3 tools/admin-browser.py designer http://127.0.0.1:8091 OUT_DIR
    python3 tools/admin-browser.py designer-items http://127.0.0.1:8091 OUT_DIR
    python3 tools/admin-browser.py designer-read-back http://127.0.0.1:8091 OUT_DIR
    python3 tools/admin-browser.py designer-steps http://127.0.0.1:8091 OUT_DIR VERSION_NAME

In the organization and system sites every step is a click on a page's link or button or typing into its fields; in the
designer, where no page of the site holds the form of a JSON action, a plain HTML form of the action's fields is added to the
page, filled by typing and sent by a click."""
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

def wait_for(expr):
    """Waits until the expression is true (a DOM element found counts: it comes back with no value, so it is made a boolean)."""
    for _ in range(60):
        if js('!!(%s)' % expr):
            return True
        time.sleep(0.5)
    return False

def link(text, name, within='body'):
    """Clicks the link whose text is the given one."""
    found = "[...document.querySelectorAll(%s)].find(a => a.textContent.trim() == %s)" % (json.dumps(within + ' a'), json.dumps(text))
    wait_for(found)
    js("var a=%s;a.id=a.id||'clicked-link';a.scrollIntoView()" % found)
    return click('#' + js("%s.id" % found), name)

def send(selector, name):
    """Clicks a form's button and waits for the answer the page shows (forms whose actions answer JSON)."""
    js("document.getElementById('message').textContent=''")
    js("document.querySelector(%s).scrollIntoView()" % json.dumps(selector))
    click(selector, name + '-sending')
    wait_for("document.getElementById('message').textContent")
    return shot(name)

def choose(selector, text):
    """Picks the option of a list by its text."""
    wait_for("[...document.querySelector(%s).options].some(o => o.text.trim() == %s)" % (json.dumps(selector), json.dumps(text)))
    js("var s=document.querySelector(%s);s.value=[...s.options].find(o => o.text.trim() == %s).value;s.dispatchEvent(new Event('change'))" % (json.dumps(selector), json.dumps(text)))

def organization():
    """From the home page by its links and forms: the tree opened, two nodes created and one moved under the other, a user created
    in it and a group holding him, a role made and given on the node, a calendar with its working days (and one without a name,
    refused), the directory provider's settings saved and its directory browsed; then the audit's and the settings' steps."""
    tag = uuid.uuid4().hex[:6]
    sales, regions = 'Sales ' + tag, 'Regions ' + tag
    link('Organization', 'root-node', '#tree')
    type_into('#newNode [name=name]', sales); send('#newNode button', 'node-created')
    type_into('#newNode [name=name]', regions); send('#newNode button', 'second-node-created')
    link('Organization tree', 'tree', '#menu')
    link(sales, 'sales-node', '#tree')
    choose('#moveNode select', regions)
    send('#moveNode button', 'node-moved')
    link('Organization tree', 'tree-after-move', '#menu')
    link(sales, 'sales-node-moved', '#tree')
    type_into('#newUser [name=name]', 'Ulla ' + tag); type_into('#newUser [name=loginName]', 'ulla' + tag)
    send('#newUser button', 'user-created')
    link('Organization tree', 'tree', '#menu')
    link(sales, 'sales-node-with-user', '#tree')
    wait_for("document.querySelector('#newGroup .members input')")
    type_into('#newGroup [name=name]', 'Reviewers group ' + tag)
    js("[...document.querySelectorAll('#newGroup .members label')].find(l => l.textContent.includes(%s)).querySelector('input').click()" % json.dumps('Ulla ' + tag))
    send('#newGroup button', 'group-created')
    link('Roles', 'roles', '#menu')
    link('New role', 'new-role-form')
    type_into('#securityRole [name=Name]', 'Reviewers ' + tag); type_into('#securityRole [name=Description]', 'Read the sales node')
    send('#securityRole button', 'role-saved')
    link('Roles', 'roles-after', '#menu')
    link('Organization tree', 'tree', '#menu')
    link(sales, 'sales-node-members', '#tree')
    type_into('#roleSearch', 'Reviewers ' + tag)
    js("document.getElementById('roleSearch').dispatchEvent(new Event('input'))")
    choose('#role', 'Reviewers ' + tag)
    send('#giveRole button', 'role-given')
    link('Organization tree', 'tree', '#menu')
    link(sales, 'sales-node-roles', '#tree')
    link('Calendars', 'calendars', '#menu')
    link('New calendar', 'new-calendar-form')
    send('#calendar button', 'calendar-without-name-refused')
    type_into('#calendar [name=Name]', 'Shifts ' + tag); type_into('#calendar [name=Description]', 'Weekdays and Saturday')
    js("document.querySelector('#workingDays input[value=\"6\"]').click()")
    send('#calendar button', 'calendar-saved')
    link('Calendars', 'calendars-after', '#menu')
    link('Security providers', 'providers', '#menu')
    link('Directory', 'directory-provider', '#SecurityProvidersList')
    for name, value in [('ServerPort', '3890'), ('BaseDistinguishedName', 'dc=fennorix,dc=local'), ('UserLoginNameAttribute', 'uid'), ('UserNameAttribute', 'cn'),
                        ('UserDescriptionAttribute', 'description'), ('UserObjectClass', 'inetOrgPerson'), ('UserEmailAttribute', 'mail'),
                        ('OrganizationalUnitObjectClass', 'organizationalUnit'), ('OrganizationalUnitNameAttribute', 'ou'), ('GroupObjectClass', 'groupOfNames'),
                        ('GroupNameAttribute', 'cn'), ('GroupMemberAttribute', 'member')]:
        type_into('#provider [name="AdditionalInfo.%s"]' % name, value)
    send('#provider button', 'provider-saved')
    link('Directory', 'directory-explorer', '#menu')
    js("document.getElementById('browse').scrollIntoView()")
    click('#browse', 'directory-root')
    wait_for("document.querySelector('#DirectoryTree .open')")
    click('#DirectoryTree .open', 'directory-opened')
    wait_for("document.querySelectorAll('#DirectoryTree li').length > 1")
    js("[...document.querySelectorAll('#DirectoryTree li')].find(li => li.textContent.startsWith('Finance')).querySelector('.users').id = 'finance-users'")
    click('#finance-users', 'directory-users-asked')
    wait_for("document.querySelector('#users td')")
    shot('directory-users')
    audit(sales, 'Ulla ' + tag)
    settings()


def settings():
    """Settings by the menu's links and the pages' boxes and Save buttons: the tool security page's operation Open ticked for the
    role Users, saved and read back; the new users' page's role Users ticked, saved and read back."""
    link('Tool security', 'tool-security', '#menu')
    js("document.querySelector('tr[data-name=Users] input[value=Open]').scrollIntoView()")
    if not js("document.querySelector('tr[data-name=Users] input[value=Open]').checked"):
        click('tr[data-name=Users] input[value=Open]', 'tool-security-open-ticked')
    send('#toolSecurity button', 'tool-security-saved')
    link('Tool security', 'tool-security-read-back', '#menu')
    print('Users holds Open:', js("document.querySelector('tr[data-name=Users] input[value=Open]').checked"))
    link('New users', 'new-users', '#menu')
    js("[...document.querySelectorAll('#SecurityRoles label')].find(l => l.textContent.trim() == 'Users').querySelector('input').id = 'users-role'")
    if not js("document.getElementById('users-role').checked"):
        click('#users-role', 'new-users-role-ticked')
    send('#defaultUserProperties button', 'new-users-saved')
    link('New users', 'new-users-read-back', '#menu')
    print('Ticked roles:', js("[...document.querySelectorAll('#SecurityRoles input:checked')].map(i => i.parentNode.textContent.trim()).join(', ')"))


def work_queue():
    """From the home page by its links, fields and buttons: a new node's work queue page opened empty, made a work queue with a
    validity window, "notifies new tasks" and the administrator to notify, saved and opened again; a second node's queue saved with
    a validity ending before it starts, then with members to notify defined and none chosen (both refused), opened again, and saved as
    it comes (no validity, no members) and opened again."""
    tag = uuid.uuid4().hex[:6]
    for queue in ('Claims ' + tag, 'Appeals ' + tag):
        link('Organization tree', 'tree', '#menu')
        link('Organization', 'root-node', '#tree')
        type_into('#newNode [name=name]', queue); send('#newNode button', 'node-created')
    def open_queue(queue, name):
        link('Organization tree', 'tree', '#menu')
        link(queue, 'node-page', '#tree')
        return link('Work queue', name)
    def tick(name, on=True):
        if js("document.querySelector('#workQueue [name=%s]').checked" % name) != on:
            js("document.querySelector('#workQueue [name=%s]').click()" % name)
    open_queue('Claims ' + tag, 'claims-queue-empty')
    tick('NotifiesNewTasks'); tick('DefinesMembersToNotify'); tick('DefinesValidity')
    type_into('#workQueue [name=ValidFrom]', '2027-01-04T08:00:00Z'); type_into('#workQueue [name=ValidTo]', '2027-06-30T16:00:00Z')
    type_into('#memberSearch', 'Administrator')
    js("document.getElementById('memberSearch').dispatchEvent(new Event('input'))")
    choose('#memberToNotify', 'Administrator (User)')
    send('#workQueue button', 'claims-queue-saved')
    open_queue('Claims ' + tag, 'claims-queue-read-back')
    print('Read back:', js("[...document.querySelectorAll('#workQueue input')].filter(i => i.type != 'checkbox' || i.checked).map(i => i.name + '=' + i.value).join(' ')"))
    open_queue('Appeals ' + tag, 'appeals-queue-empty')
    tick('DefinesValidity')
    type_into('#workQueue [name=ValidFrom]', '2027-07-01T08:00:00Z'); type_into('#workQueue [name=ValidTo]', '2027-06-30T16:00:00Z')
    send('#workQueue button', 'appeals-validity-reversed-refused')
    tick('DefinesValidity', False); tick('DefinesMembersToNotify')
    send('#workQueue button', 'appeals-no-members-refused')
    open_queue('Appeals ' + tag, 'appeals-queue-read-back')
    send('#workQueue button', 'appeals-saved-as-it-came')
    open_queue('Appeals ' + tag, 'appeals-queue-saved-read-back')
    print('Read back:', js("[...document.querySelectorAll('#workQueue input')].filter(i => i.type != 'checkbox' || i.checked).map(i => i.name + '=' + i.value).join(' ')"))


def audit(node, user):
    """The home page's indicators, the node's log (its creation and move), the user's references (the group holding him) and
    the permission audit of the node (the role given on it), by the pages' links, lists and buttons."""
    link('Organization tree', 'home', '#menu')
    wait_for("document.getElementById('enabledUserCount').textContent && document.getElementById('enabledLicenseCount').textContent")
    shot('home-indicators')
    link(node, 'node-page', '#tree')
    link('Log', 'node-log')
    link('Organization tree', 'tree', '#menu')
    link(node, 'node-members', '#tree')
    wait_for("document.querySelector('#moveMembers .members a')")
    js("[...document.querySelectorAll('#moveMembers .members div')].find(d => d.textContent.includes(%s)).querySelector('a').id = 'user-references'" % json.dumps(user))
    click('#user-references', 'user-references-asked')
    wait_for("document.querySelector('table td')")
    shot('user-references')
    link('Permission audit', 'permission-audit', '#menu')
    choose('#permissionAudit [name=nodeId]', node)
    click('#permissionAudit button', 'permission-audit-asked')
    wait_for("document.querySelector('#permissionHistory td')")
    shot('permission-audit-of-node')


def designer():
    """From the main page by its links and buttons: a package and a template in it, checked out, two data items, a role,
    a stage, a validation and a data domain added, checked in, the domain listed; a version made; the package's history;
    the package exported and imported into another; the template's item lists; a template with an empty name refused with
    the site's message."""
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
    click('#addDomain', 'domain-panel')
    type_into('input[name="element[Name]"]', 'Due date')
    choose('select[name="element[ControlType]"]', 'DatePicker')
    click('#save', 'domain-added')
    click('#open', 'template-page')
    click('#dataList', 'data-list')
    click('#back', 'template-page')
    click('#roleList', 'role-list')
    click('#back', 'template-page')
    click('#stageList', 'stage-list')
    click('#back', 'template-page')
    type_into('#checkIn input[name=comment]', 'From chromium')
    click('#checkIn button', 'checked-in')
    back('template-page')
    click('#domainList', 'domain-list-checked-in')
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


def designer_items():
    """From the main page by its links and buttons: a template made from the home tab's pattern (chosen in the new-template
    page's list), checked out; a data item, a role and a domain added from their lists' Add, which stays offered; the
    template's eleven item lists, each a table."""
    name = 'Approval ' + uuid.uuid4().hex[:6]
    click('#homeTab', 'home-tab')
    link('Approval', 'pattern-panel', '#templatePatterns')
    choose('select[name="element[TemplatePatternId]"]', 'Approval')
    type_into('input[name="element[Name]"]', name)
    click('#save', 'template-from-pattern')
    click('#open', 'template-page')
    click('#checkOut', 'checked-out')
    js('history.back()'); wait_loaded()
    for list_link, item in (('#dataList', 'Amount'), ('#roleList', 'Reviewer'), ('#domainList', 'Money')):
        click(list_link, list_link[1:])
        click('#add', list_link[1:] + '-add')
        type_into('input[name="element[Name]"]', item)
        click('#save', list_link[1:] + '-saved')
        click('#open', 'template-page')
        click(list_link, list_link[1:] + '-after')
        print('Add offered:', js("!!document.querySelector('#add')"), 'rows:', js("document.querySelectorAll('table tr').length - 1"))
        click('#back', 'template-page')
    for list_link in ('#stageList', '#parameterList', '#integrationList', '#eventHandlerList', '#validationList', '#workletList', '#botList', '#customFormList'):
        click(list_link, list_link[1:])
        print('table:', js("!!document.querySelector('section.tab table th')"))
        js('history.back()'); wait_loaded()
    lists_add_for_the_holder_only(('#stageList', 'Review'), ('#eventHandlerList', 'Notifier'), ('#validationList', 'Amount set'))


def designer_steps():
    """From the main page by its links and buttons: the named version checked out, its step Review's configuration panel
    opened from the version's steps, "Sends notifications" ticked and saved, the panel opened again, the version checked in
    and the panel opened once more."""
    def step_panel(name):
        js('location.reload()'); wait_loaded()  # the steps as stored now, not as the page kept them
        wait_for("[...document.querySelectorAll('#steps button')].some(b => b.textContent == 'Review')")
        js("[...document.querySelectorAll('#steps button')].find(b => b.textContent == 'Review').id = 'review'")
        t = click('#review', name)
        print('Sends notifications ticked:', js("document.querySelector('input[name=SendsNotifications][type=checkbox]').checked"),
              'save offered:', js("!!document.querySelector('#saveStep')"))
        return t
    for _ in range(60):
        if js("!!document.querySelector('#packageTree a[data-name=%s]')" % json.dumps(sys.argv[4])): break
        time.sleep(0.5)
    click('#packageTree a[data-name=%s]' % json.dumps(sys.argv[4]), 'version-page')
    click('#checkOut', 'checked-out')
    js('history.back()'); wait_loaded()
    step_panel('step-panel')
    click('input[name=SendsNotifications][type=checkbox]', 'ticked')
    click('#saveStep', 'step-saved')
    js('history.go(-2)'); wait_loaded()
    step_panel('step-panel-again')
    js('history.back()'); wait_loaded()
    type_into('#checkIn input[name=comment]', 'Notifies the reviewer')
    click('#checkIn button', 'checked-in')
    js('history.back()'); wait_loaded()
    step_panel('step-panel-checked-in')


def lists_add_for_the_holder_only(*lists):
    """On the checked-out template's page: each list's Add opens its panel, whose item is saved and listed; after the
    check-in the lists offer no Add."""
    for list_link, item in lists:
        click(list_link, list_link[1:] + '-checked-out')
        print('Add offered:', js("!!document.querySelector('#add')"))
        click('#add', list_link[1:] + '-add')
        type_into('input[name="element[Name]"]', item)
        click('#save', list_link[1:] + '-saved')
        js('history.go(-2)'); wait_loaded()
        click(list_link, list_link[1:] + '-after')
        print('rows:', js("[...document.querySelectorAll('table td')].map(td => td.textContent).join('|')"))
        js('history.back()'); wait_loaded()
    type_into('#checkIn input[name=comment]', 'Lists')
    click('#checkIn button', 'checked-in')
    js('history.back()'); wait_loaded()
    for list_link, _ in lists:
        click(list_link, list_link[1:] + '-checked-in')
        print('Add offered:', js("!!document.querySelector('#add')"))
        js('history.back()'); wait_loaded()


def designer_read_back():
    """From the main page by its links and buttons, on a checked-out template made from the home tab's pattern: a domain saved
    with its Data Type chosen and opened again from its list; a data item saved with no name, after which the data, role and
    domain lists and the data list's Add still answer; an event handler saved with order 3 and opened again from its list; a
    stage saved with its maximum time left blank and opened again from its list."""
    name = 'Read back ' + uuid.uuid4().hex[:6]
    click('#homeTab', 'home-tab')
    link('Approval', 'pattern-panel', '#templatePatterns')
    choose('select[name="element[TemplatePatternId]"]', 'Approval')
    type_into('input[name="element[Name]"]', name)
    click('#save', 'template-from-pattern')
    click('#open', 'template-page')
    click('#checkOut', 'checked-out')
    js('history.back()'); wait_loaded()

    def reopen(list_link, item, shot_name):
        """The list's row of the item opened in its panel."""
        click(list_link, shot_name + '-list')
        js("[...document.querySelectorAll('table tr')].find(r => r.textContent.includes(%s)).querySelector('button').id = 'open-row'" % json.dumps(item))
        return click('#open-row', shot_name)

    def value(selector):
        return js("(document.querySelector(%s) || {}).value" % json.dumps(selector))

    click('#domainList', 'domain-list')
    click('#add', 'domain-panel')
    type_into('input[name="element[Name]"]', 'Text domain')
    print('Data Type options:', js("JSON.stringify([...document.querySelector(%s).options].map(o => o.text))" % json.dumps('select[name="element[DataType]"]')))
    choose('select[name="element[DataType]"]', 'System.String')
    click('#save', 'domain-saved')
    click('#open', 'template-page')
    reopen('#domainList', 'Text domain', 'domain-read-back')
    print('Data Type read back:', value('select[name="element[DataType]"]'))
    click('#main', 'main-page') if js("!!document.querySelector('#main')") else None
    js('history.go(-2)'); wait_loaded()

    click('#dataList', 'data-list')
    click('#add', 'nameless-data-panel')
    click('#save', 'nameless-data-saved')
    click('#open', 'template-page')
    for list_link in ('#dataList', '#roleList', '#domainList'):
        click(list_link, list_link[1:] + '-after-nameless-data')
        print('table:', js("!!document.querySelector('section.tab table th')"), 'rows:', js("document.querySelectorAll('table tr').length - 1"))
        click('#back', 'template-page')
    click('#dataList', 'data-list-again')
    click('#add', 'data-add-after-nameless-data')
    print('data panel:', js("!!document.querySelector('form.panel #save')"))
    js('history.go(-2)'); wait_loaded()

    click('#eventHandlerList', 'event-handler-list')
    click('#add', 'event-handler-panel')
    type_into('input[name="element[Name]"]', 'Notifier')
    type_into('input[name="element[Order]"]', '3')
    click('#save', 'event-handler-saved')
    js('history.go(-2)'); wait_loaded()
    reopen('#eventHandlerList', 'Notifier', 'event-handler-read-back')
    print('Order read back:', value('input[name="element[Order]"]'))
    js('history.go(-2)'); wait_loaded()

    click('#stageList', 'stage-list')
    click('#add', 'stage-panel')
    type_into('input[name="element[Name]"]', 'Review')
    type_into('input[name="element[MaximumTime]"][data-time=number]', '')
    click('#save', 'stage-saved')
    js('history.go(-2)'); wait_loaded()
    reopen('#stageList', 'Review', 'stage-read-back')
    print('maximum time read back:', value('input[name="element[MaximumTime]"][data-time=number]'), value('select[name="element[MaximumTime]"]'))
    print('expected time read back:', value('input[name="element[ExpectedTime]"][data-time=number]'), value('select[name="element[ExpectedTime]"]'))
    js('history.go(-2)'); wait_loaded()
    type_into('#checkIn input[name=comment]', 'Read back')
    click('#checkIn button', 'checked-in')
    js('history.back()'); wait_loaded()
    reopen('#stageList', 'Review', 'stage-read-back-checked-in')
    print('maximum time read back after the check-in:', value('input[name="element[MaximumTime]"][data-time=number]'))
    print('template:', name)


def system():
    """From the home page by its links and forms: a system parameter changed (its form names it and labels its fields), an operation
    of the tool ticked for the role Users and unticked again on the tool security page, a tenant added and disabled, a GenericSmtp sender
    with its configuration and the tenant's own settings of it, the Email sender's page, a licence upload without a file and a
    made-up licence (both refused), a user extended property added
    (and one without a key, refused), each statistics page."""
    tag = uuid.uuid4().hex[:6]
    # system parameter
    link('System parameters', 'system-parameters', '#menu')
    js("[...document.querySelectorAll('tr')].find(r => r.textContent.includes('SmtpFromAddress')).querySelector('a').id = 'open-parameter'")
    click('#open-parameter', 'parameter-form')
    print('parameter form (label = value):', js("[...document.querySelectorAll('form.panel div')].filter(d => d.querySelector('input:not([type=hidden])'))"
                                                 ".map(d => d.textContent.trim() + ' = ' + d.querySelector('input').value).join(' | ')"))
    js("var b=document.querySelector('[name=UseDefaultValue]');if(b&&b.checked)b.click()")
    type_into('[name=DefaultValue]:not([type=hidden])', 'mailer' + tag + '@example.org')
    send('form.panel button', 'parameter-saved')
    link('System parameters', 'system-parameters-after', '#menu')
    # tool security: an operation ticked for the role Users, saved and read back, then unticked and saved
    users = "[...document.querySelectorAll('#SecurityRoleSettings tr')].find(r => r.cells[0].textContent.trim() == 'Users')"
    for state in ('ticked', 'unticked'):
        link('Tool security', 'tool-security', '#menu')
        js("var b=%s.querySelector('input[title=AuditItem]');b.id='users-audit';b.scrollIntoView()" % users)
        click('#users-audit', 'tool-security-' + state)
        send('form.panel button', 'tool-security-%s-saved' % state)
        link('Tool security', 'tool-security-%s-read-back' % state, '#menu')
        print('Users hold, read back:', js("[...%s.querySelectorAll('input:checked')].map(b => b.title).join(',') || 'none'" % users))
    # tenant
    link('Tenants', 'tenants-before', '#menu')
    link('New', 'new-tenant-form')
    for name, value in [('Name', 'Tenant' + tag), ('lblOrganizationName', 'Org ' + tag), ('securityProviderDomain', 'FENNORIX'), ('lblAdministratorName', 'Admin ' + tag),
                        ('lblAdministratorEmail', 'admin@example.org'), ('lblAdministratorUserName', 'admin' + tag), ('lblWebServerName', '127.0.0.1'), ('lblWebsiteVirtualDirectoryName', 'Fennorix')]:
        type_into('[name=%s]' % name, value)
    choose('[name=lblOrganizationLanguage]', js("[...document.querySelector('[name=lblOrganizationLanguage]').options].find(o => o.value == 'en-US').text"))
    choose('[name=lblOrganizationTimeZone]', js("[...document.querySelector('[name=lblOrganizationTimeZone]').options].find(o => o.value == 'Europe/Helsinki').text"))
    js("document.querySelector('[name=IsActive]').click()")
    send('form.panel button', 'tenant-added')
    link('Tenants', 'tenants-after', '#menu')
    js("[...document.querySelectorAll('tr')].find(r => r.textContent.includes(%s)).querySelector('a').id = 'open-tenant'" % json.dumps('Tenant' + tag))
    click('#open-tenant', 'tenant-page')
    send('#disableTenant button', 'tenant-disabled')
    link('Tenants', 'tenants-disabled', '#menu')
    # sender
    link('Senders', 'senders', '#menu')
    link('New', 'new-sender-form')
    type_into('[name=headerTitle]', 'Mail' + tag)
    choose('[name=Type]', 'GenericSmtp')
    js("var c=document.querySelector('[name=Enabled]');if(!c.checked)c.click()")
    send('form[data-module=modNotificationSender] button', 'sender-saved')
    link('Senders', 'senders-after', '#menu')
    js("[...document.querySelectorAll('tr')].find(r => r.textContent.includes(%s)).querySelector('a').id = 'open-sender'" % json.dumps('Mail' + tag))
    click('#open-sender', 'sender-page-with-configuration')
    forms = 'form:not([data-module=modNotificationSender])'
    for name, value in [('Host', '127.0.0.1'), ('Port', '2525'), ('UserName', 'mailer'), ('Password', 'secret' + tag), ('Name', 'Mailer ' + tag)]:
        if js("!!document.querySelector(%s)" % json.dumps(forms + ' [name=%s]:not(.panel-title)' % name)):
            type_into(forms + ' [name=%s]:not(.panel-title)' % name, value)
    send(forms + ' button', 'sender-configuration-saved')
    link("The tenant's own settings of this sender", 'sender-own-settings')
    js("document.querySelectorAll('[name=CustomConfigurationEnabled],[name=UseCustomConfiguration]').forEach(c => { if (!c.checked) c.click(); })")
    for name, value in [('Host', '127.0.0.1'), ('Port', '2526'), ('UserName', 'tenant' + tag)]:
        if js("!!document.querySelector('form [name=%s]')" % name):
            type_into('form [name=%s]' % name, value)
    send('form.panel button', 'sender-own-settings-saved')
    link('Senders', 'senders', '#menu')
    js("[...document.querySelectorAll('tr')].find(r => r.textContent.includes(%s)).querySelector('a').id = 'open-sender'" % json.dumps('Mail' + tag))
    click('#open-sender', 'sender-page-again')
    link("The tenant's own settings of this sender", 'sender-own-settings-read-back')
    link('Senders', 'senders', '#menu')
    js("[...document.querySelectorAll('tr')].find(r => r.textContent.includes('Default')).querySelector('a').id = 'open-sender'")
    click('#open-sender', 'email-sender-page')
    # licence
    link('Licences', 'licences', '#menu')
    send('#licenseUpload button', 'licence-without-file-refused')
    open(os.path.join(out, 'license.json'), 'w').write('{"Organization":"Fennorix","LicenseType":"Unlimited","Users":1000,"Signature":"AAAA"}')
    node = call('DOM.querySelector', S[0], nodeId=call('DOM.getDocument', S[0])['root']['nodeId'], selector='#licenseUpload input')['nodeId']
    call('DOM.setFileInputFiles', S[0], nodeId=node, files=[os.path.join(out, 'license.json')])
    send('#licenseUpload button', 'licence-refused')
    # extended property
    link('Users', 'user-extended-properties', '#menu')
    link('New', 'new-extended-property-form')
    send('form.panel button', 'extended-property-without-key-refused')
    type_into('form.panel [name=Key]', 'badge' + tag); type_into('form.panel [name=Text]', 'Badge ' + tag)
    send('form.panel button', 'extended-property-added')
    link('Users', 'user-extended-properties-after', '#menu')
    # statistics
    for statistic in ('StartedFlowsHistory', 'RespondedTasksHistory', 'TotalPointsUsage', 'TemplatePointsUsage', 'LicenseUsageHistorySumUp'):
        link(statistic, 'statistics-' + statistic, '#menu')
        wait_for("document.querySelector('#figures td') || document.getElementById('message').textContent")
        print(js("document.getElementById('figures').innerText"))
        shot('statistics-' + statistic + '-shown')


def default_sender():
    """From the home page by its links and fields: the seeded sender Default opened, its port (the fourth argument, 2525 unless
    given) typed into its SMTP form and saved, and its page opened again, which reads the port back."""
    port = sys.argv[4] if len(sys.argv) > 4 else '2525'
    forms = 'form:not([data-module=modNotificationSender])'
    for name in ('default-sender-page', 'default-sender-page-again'):
        link('Senders', 'senders', '#menu')
        js("[...document.querySelectorAll('tr')].find(r => r.textContent.includes('Default')).querySelector('a').id = 'open-sender'")
        click('#open-sender', name)
        if name == 'default-sender-page':
            type_into(forms + ' [name=Port]', port)
            send(forms + ' button', 'default-sender-port-saved')
    print('Port read back: %s' % js("document.querySelector(%s).value" % json.dumps(forms + ' [name=Port]')))


try:
    target = call('Target.createTarget', url='about:blank')['targetId']
    S[0] = call('Target.attachToTarget', targetId=target, flatten=True)['sessionId']
    call('Page.enable', S[0]); call('DOM.enable', S[0])
    open_page('Home/Login', 'login-page')
    type_into('#UserName', 'administrator'); type_into('#Password', 'Fennorix.2026')
    click('#submit' if not steps.startswith('designer') else '#loginButton', 'logged-on')
    {'organization': organization, 'organization-settings': settings, 'organization-work-queue': work_queue, 'system': system, 'system-default-sender': default_sender,
     'designer': designer, 'designer-items': designer_items, 'designer-read-back': designer_read_back, 'designer-steps': designer_steps}[steps]()
finally:
    browser.kill()
