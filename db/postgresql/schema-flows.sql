-- Flows and engine area: the flows run from template versions, their threads, steps, tasks,
-- data, roles, stages, attachments and comments; the engine's queue; the notification senders
-- and queue; the bot jobs. Template versions belong to the packages area (no foreign keys).
CREATE TABLE flow (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    correlative_id bigserial,
    template_version_id uuid NOT NULL,
    name varchar(512),
    description text,
    status integer NOT NULL,
    starter_user_id uuid,
    time_started timestamptz NOT NULL DEFAULT now(),
    time_finished timestamptz,
    current_stage_id uuid
);
CREATE INDEX flow_tenant ON flow (tenant_id, status);

CREATE TABLE flow_data (
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    template_data_id uuid NOT NULL,
    position integer NOT NULL,
    value text,
    PRIMARY KEY (flow_id, template_data_id, position)
);

CREATE TABLE flow_role_member (
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    template_role_id uuid NOT NULL,
    position integer NOT NULL,
    member_id uuid NOT NULL,
    PRIMARY KEY (flow_id, template_role_id, position)
);

-- The members a flow role had before each change, with the step, addressee and user of the change
-- (written by the SQL Server role adapter, FlowRoleDataAdapterSql2005).
CREATE TABLE flow_role_history (
    tenant_id uuid NOT NULL,
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    template_role_id uuid NOT NULL,
    time_modified timestamptz NOT NULL,
    flow_step_id uuid,
    flow_step_to_id uuid,
    old_members text,
    modified_by uuid,
    flow_step_name varchar(256),
    edit_action smallint NOT NULL
);

CREATE TABLE flow_stage (
    id uuid PRIMARY KEY,
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    stage_id uuid NOT NULL,
    time_started timestamptz NOT NULL,
    time_ended timestamptz
);

-- The alerts of a flow's stages sent to members, on the stage's expected time or out of it.
CREATE TABLE flow_stage_to (
    flow_stage_id uuid NOT NULL REFERENCES flow_stage (id) ON DELETE CASCADE,
    member_id uuid NOT NULL,
    is_expected_time boolean NOT NULL,
    time_delivered timestamptz,
    time_read timestamptz,
    read_by uuid,
    PRIMARY KEY (flow_stage_id, member_id, is_expected_time)
);

CREATE TABLE flow_step (
    id uuid PRIMARY KEY,
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    template_step_id uuid NOT NULL,
    name varchar(512),
    description text,
    status integer NOT NULL,
    time_started timestamptz NOT NULL DEFAULT now(),
    previous_step_id uuid,
    started_flow_id uuid
);

-- The assignees of a step: the tasks.
CREATE TABLE flow_step_to (
    id uuid PRIMARY KEY,
    flow_step_id uuid NOT NULL REFERENCES flow_step (id) ON DELETE CASCADE,
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    user_id uuid,
    status integer NOT NULL,
    progress smallint NOT NULL DEFAULT 0,
    response_key varchar(256),
    is_external boolean NOT NULL DEFAULT false,
    comments text,
    time_responded timestamptz
);
CREATE INDEX flow_step_to_user ON flow_step_to (user_id);

CREATE TABLE flow_thread (
    id uuid PRIMARY KEY,
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    current_step_id uuid,
    parent_thread_id uuid,
    status integer NOT NULL,
    time_next_execution timestamptz,
    error_message text
);

CREATE TABLE flow_comment (
    id uuid PRIMARY KEY,
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    flow_step_id uuid,
    user_id uuid,
    comment text NOT NULL,
    time_created timestamptz NOT NULL DEFAULT now()
);

CREATE TABLE flow_attachment (
    id uuid PRIMARY KEY,
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    name varchar(512) NOT NULL,
    description text,
    version integer NOT NULL DEFAULT 1,
    content bytea,
    content_size bigint NOT NULL DEFAULT 0,
    created_by uuid,
    created timestamptz NOT NULL DEFAULT now(),
    checked_out_by uuid,
    checkout_content bytea
);

CREATE TABLE flow_attachment_version (
    attachment_id uuid NOT NULL REFERENCES flow_attachment (id) ON DELETE CASCADE,
    version integer NOT NULL,
    content bytea,
    content_size bigint NOT NULL DEFAULT 0,
    created_by uuid,
    created timestamptz NOT NULL,
    PRIMARY KEY (attachment_id, version)
);

-- The engine's queue: threads to process after check_after (status 0 pending, 10 released).
CREATE TABLE thread_to_process (
    tenant_id uuid NOT NULL,
    flow_id uuid NOT NULL,
    thread_id uuid NOT NULL,
    status integer NOT NULL,
    check_after timestamptz NOT NULL,
    PRIMARY KEY (flow_id, thread_id)
);

CREATE TABLE notification_sender (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    name varchar(256) NOT NULL,
    type integer NOT NULL,
    enabled boolean NOT NULL DEFAULT true,
    configuration text
);

-- Notifications queued for the sender services (SenderNotification).
CREATE TABLE notification_queue (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    action_type integer NOT NULL DEFAULT 0,
    action_id uuid,
    mail_type integer NOT NULL DEFAULT 0,
    to_id uuid,
    flow_id uuid,
    flow_step_id uuid,
    flow_stage_id uuid,
    user_id uuid,
    email text,
    subject text,
    body text,
    mail_format integer NOT NULL DEFAULT 0,
    send_on_behalf_of text,
    message_suffix text,
    link text,
    sender_name text,
    is_on_time_stage_alert boolean NOT NULL DEFAULT false,
    status integer NOT NULL,
    push_status integer NOT NULL,
    time_queued timestamptz NOT NULL DEFAULT now(),
    time_sending timestamptz
);

CREATE TABLE bot_job (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    bot_id uuid NOT NULL,
    flow_id uuid REFERENCES flow (id) ON DELETE CASCADE,
    flow_step_id uuid,
    status integer NOT NULL,
    input text,
    output text,
    time_created timestamptz NOT NULL DEFAULT now(),
    time_updated timestamptz
);
