-- Packages area: the package tree (containers, templates, versions) and the items of templates.
-- package holds every node of the tree; template and template_version add their own columns.
CREATE TABLE package (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    container_id uuid REFERENCES package (id),
    package_type varchar(16) NOT NULL,           -- PackageType: Container, Template, Version
    correlative_id bigserial NOT NULL,
    name varchar(256) NOT NULL,
    description text,
    owner_id uuid,
    created_by uuid,
    modified_by uuid,
    checkout_by uuid,
    checkout_date timestamp,
    time_created timestamp NOT NULL DEFAULT now(),
    time_last_modified timestamp NOT NULL DEFAULT now(),
    temp text,                                   -- the checked-out working copy (PackageRequestResponse XML)
    temp_last_modified timestamp
);
CREATE INDEX package_container ON package (tenant_id, container_id);

CREATE TABLE template (
    id uuid PRIMARY KEY REFERENCES package (id) ON DELETE CASCADE,
    production_version_id uuid,
    notify_error_flows boolean NOT NULL DEFAULT false,
    is_bpmn boolean NOT NULL DEFAULT false,
    is_ai_generated boolean NOT NULL DEFAULT false,
    stage_calendar_id uuid
);

CREATE TABLE template_version (
    id uuid PRIMARY KEY REFERENCES package (id) ON DELETE CASCADE,
    template_id uuid NOT NULL REFERENCES template (id) ON DELETE CASCADE,
    is_draft boolean NOT NULL DEFAULT true,
    is_bpmn boolean NOT NULL DEFAULT false,
    is_ai_generated boolean NOT NULL DEFAULT false,
    allow_start_as_guest boolean NOT NULL DEFAULT false,
    flow_form_config text,
    flow_edit_form_config text,
    graphic_configuration text,                  -- the drawing of the graph
    graph_xml text                               -- the graph as the designer wrote it
);

-- The data of a package (template data): the values a flow of its templates carries.
CREATE TABLE template_data (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    package_id uuid NOT NULL REFERENCES package (id) ON DELETE CASCADE,
    name varchar(256) NOT NULL,
    description text,
    is_array boolean NOT NULL DEFAULT false,
    default_value text,
    domain_id uuid,
    group_name varchar(256),
    line_block varchar(256),
    label varchar(256),
    tab_order smallint NOT NULL DEFAULT 0,
    tool_tip text,
    format varchar(256)
);

CREATE TABLE template_role (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    package_id uuid NOT NULL REFERENCES package (id) ON DELETE CASCADE,
    name varchar(256) NOT NULL,
    description text,
    is_system boolean NOT NULL DEFAULT false,
    is_multi_user boolean NOT NULL DEFAULT false,
    restricts_member_selection boolean NOT NULL DEFAULT false,
    rule text,
    label varchar(256),
    tab_order smallint NOT NULL DEFAULT 0,
    tool_tip text
);

CREATE TABLE template_role_member (
    role_id uuid NOT NULL REFERENCES template_role (id) ON DELETE CASCADE,
    member_id uuid NOT NULL,
    member_type varchar(32) NOT NULL,
    name varchar(256),
    PRIMARY KEY (role_id, member_id)
);

CREATE TABLE data_domain (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    package_id uuid NOT NULL REFERENCES package (id) ON DELETE CASCADE,
    name varchar(256) NOT NULL,
    description text,
    data_type varchar(64),
    domain_type varchar(64),
    min_value numeric,
    max_value numeric,
    max_length integer,
    requires_data_description boolean NOT NULL DEFAULT false,
    data_source_type varchar(64),
    configuration text,
    data_source_configuration text
);

-- Stages of a template and the steps of a version's graph with the connections between them.
CREATE TABLE template_stage (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    template_id uuid NOT NULL REFERENCES template (id) ON DELETE CASCADE,
    name varchar(256) NOT NULL,
    description text,
    stage_order integer NOT NULL DEFAULT 0,
    duration integer,
    expected_time text,                          -- TimeInfo XML
    maximum_time text
);

CREATE TABLE template_step (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    version_id uuid NOT NULL REFERENCES template_version (id) ON DELETE CASCADE,
    step_class_id uuid NOT NULL,
    name varchar(256) NOT NULL,
    description text,
    configuration text,
    graphic_configuration text,
    responses text,
    scope text,
    parent_step_id uuid,
    stage_id uuid,
    referenced_worklet_id uuid,
    custom_form_id uuid,
    sends_notifications boolean NOT NULL DEFAULT false
);

CREATE TABLE template_step_connection (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    version_id uuid NOT NULL REFERENCES template_version (id) ON DELETE CASCADE,
    name varchar(256),
    from_step_id uuid NOT NULL REFERENCES template_step (id) ON DELETE CASCADE,
    from_connector varchar(256),
    to_step_id uuid NOT NULL REFERENCES template_step (id) ON DELETE CASCADE,
    to_connector varchar(256),
    is_default boolean NOT NULL DEFAULT false,
    is_error boolean NOT NULL DEFAULT false,
    is_timeout boolean NOT NULL DEFAULT false,
    is_association boolean NOT NULL DEFAULT false,
    graphic_configuration text
);

CREATE TABLE custom_form (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    package_id uuid NOT NULL REFERENCES package (id) ON DELETE CASCADE,
    name varchar(256) NOT NULL,
    description text,
    from_designer_id uuid
);

CREATE TABLE package_log (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    package_id uuid NOT NULL,
    source varchar(64),
    action_name varchar(64) NOT NULL,
    user_id uuid,
    ip_address varchar(64),
    mac_address varchar(64),
    comment text,
    logged_at timestamp NOT NULL DEFAULT now()
);

-- Patterns a new template or version can be made from: the XML of an exported package.
CREATE TABLE template_pattern (
    id uuid PRIMARY KEY,
    name varchar(256) NOT NULL,
    is_bpmn boolean NOT NULL DEFAULT false,
    is_version boolean NOT NULL DEFAULT false,
    category varchar(64),
    visibility_order integer,
    default_language varchar(16) NOT NULL DEFAULT 'en',
    pattern_xml text
);

-- Parameters a package declares (texts, passwords, connection settings its steps and data sources use).
CREATE TABLE template_parameter (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    package_id uuid NOT NULL REFERENCES package (id) ON DELETE CASCADE,
    name varchar(256) NOT NULL,
    parameter_type varchar(64) NOT NULL,
    value text
);

-- Who a role's members may be narrowed to, and the member a round-robin role gave its last task to.
CREATE TABLE template_role_restriction (
    role_id uuid NOT NULL REFERENCES template_role (id) ON DELETE CASCADE,
    security_member_id uuid NOT NULL,
    rule varchar(64) NOT NULL,
    PRIMARY KEY (role_id, security_member_id)
);

CREATE TABLE template_role_round_robin (
    role_id uuid PRIMARY KEY REFERENCES template_role (id) ON DELETE CASCADE,
    last_user_id uuid
);

-- Descriptions a domain's data source gave its values, by the key of the value.
CREATE TABLE data_domain_description_cache (
    domain_id uuid NOT NULL REFERENCES data_domain (id) ON DELETE CASCADE,
    cache_key varchar(512) NOT NULL,
    description text,
    PRIMARY KEY (domain_id, cache_key)
);

-- The step and integration classes templates can use: rows without a tenant are every tenant's.
CREATE TABLE template_step_class (
    id uuid PRIMARY KEY,
    tenant_id uuid,
    friendly_name varchar(256) NOT NULL,
    assembly_name varchar(256) NOT NULL,
    assembly_version varchar(64),
    design_type_name varchar(512),
    runtime_type_name varchar(512),
    is_bpmn boolean NOT NULL DEFAULT false,
    is_start boolean NOT NULL DEFAULT false,
    is_end boolean NOT NULL DEFAULT false,
    is_user_interactive boolean NOT NULL DEFAULT false,
    is_stage_bound boolean NOT NULL DEFAULT false
);

CREATE TABLE template_integration_class (
    id uuid PRIMARY KEY,
    tenant_id uuid,
    friendly_name varchar(256) NOT NULL,
    assembly_name varchar(256) NOT NULL,
    assembly_version varchar(64),
    design_type_name varchar(512),
    design_view_name varchar(512)
);

-- Assemblies of step and integration classes that designers and engines load, by name; rows
-- without a tenant are every tenant's.
CREATE TABLE template_assembly (
    name varchar(256) NOT NULL,
    tenant_id uuid,
    content bytea NOT NULL,
    version varchar(64),
    UNIQUE (name, tenant_id)
);

-- The template roles a user step is addressed to, in order.
CREATE TABLE template_step_addressee (
    step_id uuid NOT NULL REFERENCES template_step (id) ON DELETE CASCADE,
    position integer NOT NULL,
    role_id uuid NOT NULL,
    PRIMARY KEY (step_id, position)
);

-- The event handlers, integrations, validations, bots and worklets a package declares
-- (item_type is the entity's class name); what each does is in its configuration.
CREATE TABLE package_item (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    package_id uuid NOT NULL REFERENCES package (id) ON DELETE CASCADE,
    item_type varchar(64) NOT NULL,
    name varchar(256) NOT NULL,
    description text,
    configuration text,
    executable_by uuid
);

-- The codes of shortened links.
CREATE TABLE linkcode (
    link text NOT NULL,
    code varchar(16) NOT NULL UNIQUE,
    date_added timestamp NOT NULL
);
