#!/usr/bin/env python3
"""Looks at the user portal as a user does: Debian's headless chromium, driven over its DevTools pipe,
logs on at the portal's login page by typing and clicking, opens each page given and saves a PNG of it.

    python3 tools/portal-screenshot.py http://127.0.0.1:8091 OUT_DIR USER PASSWORD PAGE...

USER given as PROVIDER\\login chooses that provider in the login page's list (e.g. 'Directory\\fin.alice').
e.g. PAGE = Flow/TemplateSelect; the files are OUT_DIR/1-login.png, OUT_DIR/2-<page>.png, ...
With PAGE = walk it goes from the home page by the pages' own links, fields and buttons only: a view and its
second page, a flow's attachment uploaded and downloaded, its history and threads, a task responded, a new view,
chart and KPI saved (and a view without a name refused), the sidebar menu and my links saved, the package settings saved; each step saves a
PNG and prints the page's text. PAGE = queue does a work queue's jobs as its member (its task taken and opened, left, filed, restored,
assigned to the member Carol), PAGE = queue-views as the administrator (a work queue view saved and chosen for the system tray); PAGE = roles [OPERATION]
unticks and ticks again an operation of the role Users on the tool settings (Read) and on the package settings (OPERATION, else Read);
PAGE = data TEMPLATE... opens each template's start form from 'Start a flow' (a value typed in its first data item, Start), then
each task of My tasks (a value typed, answered) and its flow: each page's data items labelled;
PAGE = respond FLOW RESPONSE opens the task of the flow named FLOW from My tasks, prints the responses offered, responds with none
chosen (refused), then with RESPONSE (chosen from the offered ones, else typed) and a comment;
PAGE = user RESPONSE walks a plain user's pages: each view, chart and KPI listed opened, the first task of My tasks answered with
RESPONSE chosen from its list, its flow opened by ViewFlow and a file attached and downloaded there, the first start form sent."""
import base64, json, os, sys, tempfile, time
from chromium_pipe import start, call

site, out, user, password, pages = sys.argv[1].rstrip('/'), sys.argv[2], sys.argv[3], sys.argv[4], sys.argv[5:]
os.makedirs(out, exist_ok=True)
downloads = tempfile.mkdtemp()
browser = start()
S = [None]
count = [0]


def js(expression):
    return call('Runtime.evaluate', S[0], expression=expression, awaitPromise=True)['result'].get('value')


def open_page(session, url):
    call('Page.navigate', session, url=url)
    wait_loaded(session)


def wait_loaded(session=None):
    time.sleep(1.5)
    for _ in range(120):
        if js('document.readyState') == 'complete':
            break
        time.sleep(0.5)
    time.sleep(1.5)  # the page's own script reads its JSON


def shot(session, name):
    data = call('Page.captureScreenshot', session, format='png')['data']
    with open(os.path.join(out, name), 'wb') as f:
        f.write(base64.b64decode(data))
    print(name, call('Runtime.evaluate', session, expression='document.title')['result'].get('value'))


def step(name):
    count[0] += 1
    shot(S[0], '%02d-%s.png' % (count[0], name))
    text = js('document.body ? document.body.innerText : ""') or ''
    print('  [%s]\n%s\n' % (js('location.pathname + location.search'), text[:900]))
    return text


def click_at(expression):
    """A mouse click in the middle of the element the expression gives."""
    box = js("var e=%s;e.scrollIntoView({block:'center'});var r=e.getBoundingClientRect();JSON.stringify([r.x+r.width/2,r.y+r.height/2])" % expression)
    x, y = json.loads(box)
    for kind in ('mousePressed', 'mouseReleased'):
        call('Input.dispatchMouseEvent', S[0], type=kind, x=x, y=y, button='left', clickCount=1)
    wait_loaded()


def click(selector):
    click_at('document.querySelector(%s)' % json.dumps(selector))


def click_link(text, within='body'):
    """Clicks the first link of that text inside the given element."""
    click_at("Array.prototype.find.call(document.querySelectorAll(%s), function (a) { return a.textContent.trim() == %s; })"
             % (json.dumps(within + ' a'), json.dumps(text)))


def type_into(selector, value):
    click_at('document.querySelector(%s)' % json.dumps(selector))
    call('Input.dispatchKeyEvent', S[0], type='rawKeyDown', key='a', code='KeyA', windowsVirtualKeyCode=65, modifiers=2)
    call('Input.dispatchKeyEvent', S[0], type='keyUp', key='a', code='KeyA', windowsVirtualKeyCode=65, modifiers=2)
    call('Input.insertText', S[0], text=value)


def key(name, code):
    for kind in ('rawKeyDown', 'keyUp'):
        call('Input.dispatchKeyEvent', S[0], type=kind, key=name, code=name, windowsVirtualKeyCode=code)


def choose(selector, text):
    """Picks an option of a select by the keyboard, as a user does with the arrow keys."""
    element = 'document.querySelector(%s)' % json.dumps(selector)
    js(element + '.focus()')
    wanted = js("Array.prototype.findIndex.call(%s.options, function (o) { return o.text == %s; })" % (element, json.dumps(text)))
    for _ in range(200):
        now = js(element + '.selectedIndex')
        if now == wanted:
            break
        key('ArrowDown', 40) if now < wanted else key('ArrowUp', 38)
    time.sleep(1)


def back():
    """The browser's Back button."""
    history = call('Page.getNavigationHistory', S[0])
    call('Page.navigateToHistoryEntry', S[0], entryId=history['entries'][history['currentIndex'] - 1]['id'])
    wait_loaded()


def attach_and_download(name, text):
    """A file of that text attached on the flow page by its upload form, then downloaded by its link in the list."""
    path = os.path.join(downloads, name)
    with open(path, 'w') as f:
        f.write(text)
    node = call('DOM.querySelector', S[0], nodeId=call('DOM.getDocument', S[0])['root']['nodeId'], selector='#attachmentFile')['nodeId']
    call('DOM.setFileInputFiles', S[0], nodeId=node, files=[path])
    click('#uploadAttachment')
    step('attachment-uploaded')
    os.remove(path)
    click('#attachments a')
    time.sleep(2)
    print('downloaded:', [(n, open(os.path.join(downloads, n)).read()) for n in os.listdir(downloads)])


def walk():
    step('home')
    click_link('System views', '#menu')
    step('views')
    click_link('My tasks', 'main')
    step('my-tasks-view')
    click_link('Next page')
    step('my-tasks-second-page')
    click_at("document.querySelector('#viewGrid tbody a')")
    step('task')
    if js("document.querySelector('#taskResponse').tagName") == 'SELECT':
        choose('#taskResponse', 'OK')
    else:
        type_into('#taskResponse', 'Approved')
    type_into('#FlowComment', 'Done by the walk')
    click('#respondTask')
    step('task-responded')
    click_link('ViewFlow')
    step('flow')
    attach_and_download('note.txt', 'attached by the walk')
    click_link('Back to the flow')
    step('flow-with-attachment')
    click_link('History', '#flowLinks')
    step('history')
    click_link('Back to the flow')
    click_link('Threads', '#flowLinks')
    step('threads')
    for button in ('Retry', 'Step back'):
        click_at("Array.prototype.find.call(document.querySelectorAll('#flowThreads button'), function (b) { return b.textContent == %s; })" % json.dumps(button))
        step('thread-' + button.replace(' ', '-').lower())
        back()
    click_link('view', '#menu')
    step('new-view')
    choose('[name=ListType]', 'MyTasks')
    click('#save')
    step('new-view-without-a-name')
    back()
    click_link('view', '#menu')
    choose('[name=ListType]', 'MyTasks')
    type_into('[name=Name]', 'Walked view')
    click_at("Array.prototype.find.call(document.querySelectorAll('#columns label'), function (l) { return l.textContent == 'TaskName'; }).firstChild")
    click_at("Array.prototype.find.call(document.querySelectorAll('#columns label'), function (l) { return l.textContent == 'FlowName'; }).firstChild")
    click('#save')
    step('new-view-saved')
    back()
    click_link('Home', '#menu')
    click_link('Walked view', '#menu')
    step('walked-view')

    click_link('chart', '#menu')
    choose('[name=ChartType]', 'TaskDoughnutChart')
    type_into('[name=Name]', 'My current tasks')
    choose('[name=GraphicType]', 'ClusteredColumn')
    choose('[name=Aggregation]', 'Distinct')
    choose('[name="Measure.Id"]', 'FlowStepToId')
    choose('[name="Dimensions[0].Id"]', 'TaskName')
    click_at("Array.prototype.find.call(document.querySelectorAll('#columns label'), function (l) { return l.textContent == 'TaskName'; }).firstChild")
    step('new-chart')
    click('#save')
    step('new-chart-saved')
    back()
    click_link('Home', '#menu')
    click_link('My current tasks', '#menu')
    step('chart')

    click_link('KPI', '#menu')
    choose('[name=KpiType]', 'CurrentFlows')
    type_into('[name=Name]', 'Flows now')
    click('[name=IsPersonal]')  # a package KPI: the KPI menu lists the package's
    click('#save')
    step('new-kpi-saved')
    back()
    click_link('Home', '#menu')
    click_link('Flows now', '#menu')
    step('kpi')

    click_link('sidebar menu', '#menu')
    type_into('#links tbody tr:last-child input[name$=".Name"]', 'Handbook')
    type_into('#links tbody tr:last-child input[name$=".Url"]', 'http://127.0.0.1/handbook')
    click('#saveLinks')
    step('sidebar-menu-saved')
    back()
    click_link('my links', '#menu')
    type_into('#links tbody tr:last-child input[name$=".Name"]', 'My notes')
    type_into('#links tbody tr:last-child input[name$=".Url"]', 'http://127.0.0.1/notes')
    click('#saveLinks')
    step('my-links-saved')
    back()
    click_link('my links', '#menu')
    step('my-links')
    click_link('tool settings', '#menu')
    step('tool-settings')
    click_link('package settings', '#menu')
    step('package-settings')
    click('#saveRoleSettings')
    step('package-settings-saved')


def role_settings():
    """Tool settings, then package settings: a box of the role Users clicked (unticked) and saved, the page opened again
    by its link, the box clicked again (ticked) and saved; each step prints the roles' ticked operations."""
    ticked = ("Array.prototype.map.call(document.querySelectorAll('#roles tbody tr'), function (tr) { return tr.cells[0].textContent + ': ' + "
              "Array.prototype.filter.call(tr.querySelectorAll('label'), function (l) { return l.firstChild.checked; }).map(function (l) { return l.textContent.trim(); }).join(' '); }).join(' | ')")
    for link, operation in (('tool settings', 'Read'), ('package settings', sys.argv[6] if len(sys.argv) > 6 else 'Read')):
        for state in ('unticked', 'ticked'):
            click_link(link, '#menu')
            step(link.replace(' ', '-'))
            print('  before:', js(ticked))
            click_at("Array.prototype.find.call(Array.prototype.find.call(document.querySelectorAll('#roles tbody tr'), function (tr) { return tr.cells[0].textContent == 'Users'; })"
                     ".querySelectorAll('label'), function (l) { return l.textContent.trim() == %s; }).firstChild" % json.dumps(operation))
            click('#saveRoleSettings')
            step('%s-%s-%s-saved' % (link.replace(' ', '-'), operation, state))
            back()
            click_link(link, '#menu')
            print('  read back:', js(ticked))


def respond():
    """The flow's task opened from My tasks: responded with no response chosen, then with the one given and a comment."""
    flow, response = sys.argv[6], sys.argv[7]
    click_link('System views', '#menu')
    click_link('My tasks', 'main')
    step('my-tasks-view')
    click_at("Array.prototype.find.call(document.querySelectorAll('#viewGrid tbody tr'), function (r) { return r.textContent.indexOf(%s) >= 0; }).querySelector('a')" % json.dumps(flow))
    step('task')
    print('  responses offered:', js("JSON.stringify(Array.prototype.map.call(document.querySelectorAll('#taskResponse option'), function (o) { return o.text; }))"))
    click('#respondTask')
    step('task-no-response')
    if js("document.querySelector('#taskResponse').tagName") == 'SELECT':
        choose('#taskResponse', response)
    else:
        type_into('#taskResponse', response)
    type_into('#FlowComment', 'Answered by the walk')
    click('#respondTask')
    step('task-responded')


def work_queue():
    """As a member of a work queue: its task taken (and opened), left, filed, restored and assigned to another member."""
    step('home')
    click_link('Work queues', '#menu')
    step('work-queues')
    click_at("document.querySelector('#workQueues a')")
    step('queue')
    for button in ('take', 'open', 'leave', 'file', 'restore', 'assign'):
        if button == 'open':
            click_at("document.querySelector('#workQueueGrid tbody a')")
            step('task-opened')
            back()
            continue
        if button == 'assign':
            type_into('#memberSearch', 'Carol')
            key('Tab', 9)
            time.sleep(2)
        click_at("document.querySelector('#workQueueGrid tbody input[name=task]')")
        click('#' + button)
        time.sleep(2)
        step('task-' + button)


def queue_views():
    """As the administrator: a new work queue view, chosen for the system tray (the queues without views of their own)."""
    click_link('Work queues', '#menu')
    click_link('work queue views', 'main')
    step('work-queue-views')
    click_link('New work queue view', 'main')
    type_into('[name=Name]', 'Queue by flow')
    click('[name=IsPersonal]')
    for column in ('FlowName', 'TaskName', 'TaskToStatus'):
        click_at("Array.prototype.find.call(document.querySelectorAll('#columns label'), function (l) { return l.textContent == %s; }).firstChild" % json.dumps(column))
    click('#save')
    step('work-queue-view-saved')
    back()
    click_link('Home', '#menu')
    click_link('Work queues', '#menu')
    click_link('system tray', 'main')
    click_at("Array.prototype.find.call(document.querySelectorAll('#trayViews label'), function (l) { return l.textContent == 'Queue by flow'; }).firstChild")
    click('#saveTray')
    step('system-tray-saved')


def data_labels():
    """Each template's start form (a value typed, Start), each task of My tasks (a value typed, answered) and its flow."""
    step('home')
    for template in sys.argv[6:]:
        click_link('Start a flow', '#menu')
        click_link(template, '#templates')
        step('start-form')
        if js("document.querySelector('[name=\"Data[0].Value\"]') != null"):
            type_into('[name="Data[0].Value"]', 'typed at the start')
        click('#startFlow')
        step('start-form-sent')
    click_link('System views', '#menu')
    click_link('My tasks', 'main')
    for row in range(js("document.querySelectorAll('#viewGrid tbody a').length")):
        click_at("document.querySelector('#viewGrid tbody a')")
        step('task')
        if js("document.querySelector('[name=\"Data[0].Value\"]') != null"):
            type_into('[name="Data[0].Value"]', 'typed in the task')
        if js("document.querySelector('#taskResponse').tagName") == 'SELECT':  # the step's responses offered: its first chosen
            choose('#taskResponse', js("document.querySelector('#taskResponse').options[1].text"))
        else:
            type_into('#taskResponse', 'Approved')
        click('#respondTask')
        click_link('ViewFlow')
        step('flow')
        click_link('System views', '#menu')
        click_link('My tasks', 'main')


def user_pages():
    """A plain user's pages: the lists and their items, a task answered, its flow's attachment, a start form."""
    step('home')
    for menu in ('Views', 'Charts', 'KPIs'):
        click_link(menu, '#menu')
        step(menu.lower())
        for name in json.loads(js("JSON.stringify(Array.prototype.map.call(document.querySelectorAll('main a'), function (a) { return a.textContent.trim(); }))")):
            click_link(name, 'main')
            step(menu.lower() + '-item')
            back()
    click_link('System views', '#menu')
    click_link('My tasks', 'main')
    step('my-tasks-view')
    click_at("document.querySelector('#viewGrid tbody a')")
    step('task')
    choose('#taskResponse', sys.argv[6])
    click('#respondTask')
    step('task-responded')
    click_link('ViewFlow')
    step('flow')
    attach_and_download('user.txt', 'attached by the user')
    click_link('Back to the flow')
    click_link('Start a flow', '#menu')
    click_at("document.querySelector('#templates a')")
    step('start-form')
    click('#startFlow')
    step('start-form-sent')


try:
    target = call('Target.createTarget', url='about:blank')['targetId']
    S[0] = session = call('Target.attachToTarget', targetId=target, flatten=True)['sessionId']
    call('Page.enable', session)
    call('Browser.setDownloadBehavior', behavior='allow', downloadPath=downloads)
    open_page(session, site + '/Home/Login')
    if '\\' in user:  # PROVIDER\login: the provider chosen in the page's list by its name or value (e.g. Directory\fin.alice)
        provider, user = user.split('\\', 1)
        js("var s=document.getElementById('provider');s.value=[...s.options].find(o => o.text == %s || o.value == %s).value" % (json.dumps(provider), json.dumps(provider)))
    type_into('#userName', user)
    type_into('#password', password)
    click('#logIn')
    shot(session, '1-login.png')
    steps = {'walk': walk, 'queue': work_queue, 'queue-views': queue_views, 'roles': role_settings, 'data': data_labels, 'respond': respond, 'user': user_pages}
    if pages and pages[0] in steps:
        steps[pages[0]]()
    for number, page in enumerate(pages if not (pages and pages[0] in steps) else [], 2):
        open_page(session, site + '/' + page)
        shot(session, '%d-%s.png' % (number, page.replace('/', '-').split('?')[0]))
finally:
    browser.kill()
