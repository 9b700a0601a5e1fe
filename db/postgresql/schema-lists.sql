-- Lists area: the definitions of views, charts and KPIs (their layout, filters and sorting as the
-- XML of their entity), custom dashboards and their items, package links, the roles allowed to
-- use each of them, and the views of a tray.
CREATE TABLE template_list_item (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    item_kind varchar(16) NOT NULL,          -- View, Chart or Kpi
    package_id uuid,                         -- null for a user's own item
    owner_id uuid,                           -- the user of a personal item
    name varchar(256) NOT NULL,
    description text,
    item_type integer NOT NULL DEFAULT 0,    -- ViewType, ChartType or KpiType
    is_highlight boolean NOT NULL DEFAULT false,
    is_system boolean NOT NULL DEFAULT false,
    restrict_permissions boolean NOT NULL DEFAULT false,
    definition text NOT NULL
);
CREATE INDEX template_list_item_package ON template_list_item (tenant_id, item_kind, package_id);

CREATE TABLE template_custom_dashboard (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    package_id uuid,
    member_id uuid,
    name varchar(256) NOT NULL,
    description text,
    layout integer NOT NULL DEFAULT 0,
    is_highlight boolean NOT NULL DEFAULT false,
    restrict_permissions boolean NOT NULL DEFAULT false,
    display_order integer NOT NULL DEFAULT 0
);

CREATE TABLE template_custom_dashboard_item (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    dashboard_id uuid NOT NULL REFERENCES template_custom_dashboard (id) ON DELETE CASCADE,
    item_type integer NOT NULL,              -- DashboardItemType
    item_id uuid,                            -- the view, chart or KPI shown
    is_personal boolean NOT NULL DEFAULT false,
    position_x integer NOT NULL,
    position_y integer NOT NULL,
    width integer NOT NULL,
    height integer NOT NULL
);

CREATE TABLE package_link (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    package_id uuid,
    owner_id uuid,                           -- the user of a personal link
    parent_id uuid,
    link_index integer NOT NULL DEFAULT 0,
    name varchar(256) NOT NULL,
    description text,
    url text,
    target varchar(64),
    link_type integer NOT NULL DEFAULT 0,    -- PackageLinkType
    icon_name varchar(128),
    restrict_permissions boolean NOT NULL DEFAULT false
);

-- The roles allowed on a view, chart, KPI, dashboard or link (object_type), with the access level
-- and, for dashboards, the operation.
CREATE TABLE list_item_permission (
    tenant_id uuid NOT NULL,
    object_type varchar(16) NOT NULL,
    object_id uuid NOT NULL,
    role_id uuid NOT NULL,
    permission integer NOT NULL,
    operation integer NOT NULL DEFAULT 0,
    PRIMARY KEY (object_type, object_id, role_id, operation)
);

CREATE TABLE template_tray_view (
    template_tray_id uuid NOT NULL,
    member_id uuid NOT NULL,
    template_id uuid NOT NULL,
    view_order integer NOT NULL,
    tenant_id uuid NOT NULL,
    is_default boolean NOT NULL DEFAULT false
);

-- The actions that views of a type offer on their rows.
CREATE TABLE view_custom_action (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    view_type integer NOT NULL,
    name varchar(256) NOT NULL,
    description text
);

-- The actions fired on flow steps (FlowStepAction: action_type an ActionType) and their
-- addressees (FlowStepActionTo), which the action lists read.
CREATE TABLE flow_step_action (
    id uuid PRIMARY KEY,
    flow_step_id uuid NOT NULL REFERENCES flow_step (id) ON DELETE CASCADE,
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    action_type integer NOT NULL,
    time_fired timestamptz NOT NULL DEFAULT now()
);

CREATE TABLE flow_step_action_to (
    id uuid PRIMARY KEY,
    flow_step_action_id uuid NOT NULL REFERENCES flow_step_action (id) ON DELETE CASCADE,
    user_id uuid,
    subject text,
    time_dispatched timestamptz,
    time_delivered timestamptz,
    time_read timestamptz
);
CREATE INDEX flow_step_action_to_user ON flow_step_action_to (user_id);
