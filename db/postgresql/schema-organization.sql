-- Organization area: the organization tree, its groups and users, security roles and their
-- operations, calendars, security providers, profile and personalization data.
CREATE TABLE organization_node (
    id uuid NOT NULL,
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    parent_id uuid,
    name varchar(256) NOT NULL,
    description varchar(1024),
    enabled boolean NOT NULL DEFAULT true,
    is_work_queue boolean NOT NULL DEFAULT false,
    ldap_path varchar(1024),
    PRIMARY KEY (tenant_id, id)
);

CREATE TABLE app_group (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    node_id uuid NOT NULL,
    name varchar(256) NOT NULL,
    description varchar(1024),
    enabled boolean NOT NULL DEFAULT true,
    ldap_path varchar(1024)
);

-- A group's members: users, groups or nodes.
CREATE TABLE group_member (
    group_id uuid NOT NULL REFERENCES app_group (id) ON DELETE CASCADE,
    member_id uuid NOT NULL,
    PRIMARY KEY (group_id, member_id)
);

ALTER TABLE app_user ADD COLUMN node_id uuid, ADD COLUMN description varchar(1024),
    ADD COLUMN calendar_id uuid, ADD COLUMN ldap_path varchar(1024);

-- A role's members are users, groups or nodes, so the member column holds any of their ids.
ALTER TABLE security_role_member DROP CONSTRAINT security_role_member_user_id_fkey;
ALTER TABLE security_role ADD COLUMN description varchar(1024), ADD COLUMN enabled boolean NOT NULL DEFAULT true,
    ADD COLUMN is_system boolean NOT NULL DEFAULT false, ADD COLUMN role_type varchar(32) NOT NULL DEFAULT 'Role';

-- The operations a role allows on a package or an organization node.
CREATE TABLE security_role_package_operation (
    role_id uuid NOT NULL REFERENCES security_role (id) ON DELETE CASCADE,
    package_id uuid NOT NULL,
    operation varchar(64) NOT NULL,
    PRIMARY KEY (role_id, package_id, operation)
);

CREATE TABLE security_role_node_operation (
    role_id uuid NOT NULL REFERENCES security_role (id) ON DELETE CASCADE,
    node_id uuid NOT NULL,
    operation varchar(64) NOT NULL,
    PRIMARY KEY (role_id, node_id, operation)
);

CREATE TABLE calendar (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    name varchar(256) NOT NULL,
    description varchar(1024),
    is_default boolean NOT NULL DEFAULT false,
    working_days varchar(32) NOT NULL DEFAULT '1,2,3,4,5'
);

CREATE TABLE security_provider (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    name varchar(256) NOT NULL,
    directory_type varchar(32) NOT NULL,
    enabled boolean NOT NULL DEFAULT true,
    fqdn varchar(256),
    netbios_name varchar(256),
    additional_info text,
    client_id uuid,
    authority_audience varchar(64),
    directory_id uuid
);

CREATE TABLE user_profile (
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    user_id uuid NOT NULL,
    property varchar(256) NOT NULL,
    value text,
    PRIMARY KEY (tenant_id, user_id, property)
);

CREATE TABLE personalization (
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    user_id uuid NOT NULL,
    path varchar(1024) NOT NULL,
    data bytea,
    PRIMARY KEY (tenant_id, user_id, path)
);

-- Who manages a node's users, who stands in for a user and when, a member's extended properties.
ALTER TABLE organization_node ADD COLUMN manager_id uuid;

CREATE TABLE user_substitution (
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    user_id uuid NOT NULL,
    substitute_id uuid NOT NULL,
    valid_from timestamptz NOT NULL,
    valid_to timestamptz NOT NULL,
    PRIMARY KEY (user_id, substitute_id)
);

CREATE TABLE member_extended_property (
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    member_id uuid NOT NULL,
    name varchar(256) NOT NULL,
    value text,
    PRIMARY KEY (member_id, name)
);

-- The provider that users log on against when they name none.
ALTER TABLE security_provider ADD COLUMN is_default boolean NOT NULL DEFAULT false;

-- A work queue node's settings and the members told of its tasks.
CREATE TABLE work_queue_configuration (
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    node_id uuid NOT NULL,
    defines_validity boolean NOT NULL DEFAULT false,
    valid_from timestamptz,
    valid_to timestamptz,
    notifies_new_tasks boolean NOT NULL DEFAULT false,
    notifies_signature boolean NOT NULL DEFAULT false,
    notifies_time_actions boolean NOT NULL DEFAULT false,
    defines_members_to_notify boolean NOT NULL DEFAULT false,
    PRIMARY KEY (tenant_id, node_id)
);

CREATE TABLE work_queue_member_to_notify (
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    node_id uuid NOT NULL,
    member_id uuid NOT NULL,
    PRIMARY KEY (tenant_id, node_id, member_id)
);

-- The tenant's enabled users of each day (the enabled users indicator).
CREATE TABLE license_usage_history_sum_up (
    tenant_id uuid NOT NULL,
    day date NOT NULL,
    enabled_users integer NOT NULL,
    PRIMARY KEY (tenant_id, day)
);

-- The tenant's licences, as verified when they were added, and the log of the actions on them.
CREATE TABLE license (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    product_id uuid,
    license_type varchar(32) NOT NULL,
    users_count integer NOT NULL,
    ai_credits integer NOT NULL,
    due_date timestamptz NOT NULL,
    monthly_start_date timestamptz,
    enabled boolean NOT NULL,
    content text NOT NULL
);

CREATE TABLE license_log (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    license_id uuid NOT NULL,
    action_name varchar(64) NOT NULL,
    member_id uuid,
    member_name varchar(256),
    logged_at timestamptz NOT NULL,
    ip_address varchar(64),
    mac_address varchar(64)
);

-- The log of the organization: what was done on a node, or on a group or user of it, by whom.
CREATE TABLE organization_node_log (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    node_id uuid,
    source varchar(64),
    action_name varchar(64) NOT NULL,
    member_id uuid,
    member_name varchar(256),
    user_id uuid,
    ip_address varchar(64),
    mac_address varchar(64),
    logged_at timestamptz NOT NULL
);

-- The changes of the permissions (kind: Role, Node, Package, Tool, Group, Substitute, Manager).
CREATE TABLE security_history (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    kind varchar(16) NOT NULL,
    item_id uuid,
    role_name varchar(256),
    member_name varchar(256),
    item_name varchar(256),
    operation varchar(128),
    is_allowed boolean,
    apply_inheritance boolean,
    action varchar(16) NOT NULL,
    modified_by uuid,
    changed_at timestamptz NOT NULL
);

-- The security roles every new user is given, and the definitions of the extended properties.
CREATE TABLE default_user_role (
    tenant_id uuid NOT NULL,
    role_id uuid NOT NULL REFERENCES security_role (id) ON DELETE CASCADE,
    PRIMARY KEY (tenant_id, role_id)
);

CREATE TABLE extended_property (
    tenant_id uuid NOT NULL,
    member_type varchar(16) NOT NULL,        -- SecurityMemberType: User, Group, Computer (the nodes)
    key varchar(256) NOT NULL,
    text varchar(256) NOT NULL,
    data_type varchar(32) NOT NULL,
    PRIMARY KEY (tenant_id, member_type, key)
);

CREATE TABLE extended_property_log (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    action_name varchar(64) NOT NULL,
    member_id uuid,
    member_name varchar(256),
    logged_at timestamptz NOT NULL,
    ip_address varchar(64),
    mac_address varchar(64),
    key varchar(256) NOT NULL,
    text varchar(256),
    data_type varchar(32) NOT NULL,
    member_type varchar(16) NOT NULL
);

-- The services registered with the installation, the execution points guests used on each licence,
-- and the AI template generations of each tenant.
CREATE TABLE registered_service (
    id uuid PRIMARY KEY,
    service varchar(256) NOT NULL,
    namespace varchar(256),
    server_location varchar(256) NOT NULL,
    connection_port integer NOT NULL,
    protocol varchar(16) NOT NULL,
    path varchar(256)
);

CREATE TABLE guest_license_usage (
    tenant_id uuid NOT NULL,
    license_id uuid NOT NULL,
    execution_points numeric NOT NULL,
    PRIMARY KEY (tenant_id, license_id)
);

CREATE TABLE ai_template_generation (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    template_id uuid,
    user_id uuid,
    prompt text,
    status varchar(16) NOT NULL,
    generated_at timestamptz NOT NULL
);

-- The senders that also reach people outside the organization.
ALTER TABLE notification_sender ADD COLUMN use_for_external_notifications boolean NOT NULL DEFAULT false;

-- A tenant's own settings of its senders (type: SenderType).
CREATE TABLE custom_sender_configuration (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    sender_id uuid NOT NULL,
    type integer NOT NULL,
    enabled boolean NOT NULL DEFAULT true,
    configuration text
);

-- The devices subscribed to each user's push notifications (service_type: PushNotificationServiceType).
CREATE TABLE notification_subscription (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    user_id uuid NOT NULL,
    service_type varchar(32) NOT NULL,
    token varchar(1024) NOT NULL,
    is_active boolean NOT NULL DEFAULT true,
    created timestamptz NOT NULL
);

-- System parameters stored for a tenant, or common to all tenants (no tenant), and their changes.
CREATE TABLE system_parameter (
    tenant_id uuid,
    name varchar(256) NOT NULL,
    value text,
    default_value text,
    use_default_value boolean NOT NULL DEFAULT false,
    configuration text,
    can_update boolean NOT NULL DEFAULT true,
    UNIQUE (tenant_id, name)
);

CREATE TABLE system_parameter_log (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    action_name varchar(64) NOT NULL,
    member_id uuid,
    member_name varchar(256),
    logged_at timestamptz NOT NULL,
    ip_address varchar(64),
    mac_address varchar(64),
    name varchar(256) NOT NULL,
    value text
);

-- A group's manager.
ALTER TABLE app_group ADD COLUMN manager_id uuid;

-- The key an external sign-in provider knows a user by.
ALTER TABLE app_user ADD COLUMN external_provider_key varchar(256);

-- The execution points each step of a tenant's flows used, and those guests used on each licence.
CREATE TABLE step_execution_points (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    flow_id uuid NOT NULL,
    flow_step_id uuid,
    points numeric NOT NULL,
    template_step_id uuid,
    version_id uuid NOT NULL,
    template_id uuid NOT NULL,
    created timestamptz NOT NULL
);

CREATE TABLE guest_license_usage_history (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    license_id uuid NOT NULL,
    points numeric NOT NULL,
    flow_id uuid NOT NULL,
    flow_step_id uuid NOT NULL,
    created timestamptz NOT NULL
);
