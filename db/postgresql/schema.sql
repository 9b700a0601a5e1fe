-- Schema of the platform's database on PostgreSQL: what a fresh install needs to open sessions.
CREATE TABLE tenant (
    id uuid PRIMARY KEY,
    name varchar(256) NOT NULL UNIQUE,
    url_domain varchar(256),
    language varchar(16),
    is_default boolean NOT NULL DEFAULT false,
    is_active boolean NOT NULL DEFAULT true
);

CREATE TABLE app_user (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    login_name varchar(256) NOT NULL,
    name varchar(256) NOT NULL,
    email varchar(256),
    password_hash varchar(256),
    culture varchar(16) NOT NULL DEFAULT 'en-US',
    ui_culture varchar(16) NOT NULL DEFAULT 'en-US',
    enabled boolean NOT NULL DEFAULT true,
    UNIQUE (tenant_id, login_name)
);

CREATE TABLE security_role (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    name varchar(256) NOT NULL
);

CREATE TABLE security_role_member (
    role_id uuid NOT NULL REFERENCES security_role (id),
    user_id uuid NOT NULL REFERENCES app_user (id),
    PRIMARY KEY (role_id, user_id)
);

-- The operations a role allows in each tool (ToolOperation names).
CREATE TABLE security_role_tool_operation (
    role_id uuid NOT NULL REFERENCES security_role (id),
    tool_name varchar(64) NOT NULL,
    operation varchar(64) NOT NULL,
    PRIMARY KEY (role_id, tool_name, operation)
);

CREATE TABLE session_info (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL REFERENCES tenant (id),
    user_id uuid NOT NULL REFERENCES app_user (id),
    created_at timestamptz NOT NULL,
    lease_duration integer NOT NULL,
    culture varchar(16) NOT NULL,
    ui_culture varchar(16) NOT NULL,
    security_descriptor bytea,
    ip_address varchar(64),
    mac_address varchar(64)
);

CREATE TABLE tool_log_entry (
    id bigserial PRIMARY KEY,
    tenant_id uuid NOT NULL,
    session_id uuid,
    user_id uuid,
    tool_name varchar(64),
    tool_version varchar(64),
    event_type varchar(32) NOT NULL,
    logged_at timestamptz NOT NULL
);
