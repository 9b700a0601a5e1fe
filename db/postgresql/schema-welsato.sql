-- Welsato area: a tenant's procedures with their versions and sub-classes, its actuation templates with
-- their versions, the procedure data, and the layout of each version (the data a new dossier of a
-- procedure version, or a new actuation of an actuation template version, carries).
CREATE TABLE welsato_procedure (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    name varchar(256) NOT NULL,
    description text,
    is_enabled boolean NOT NULL DEFAULT true,
    section_id uuid,
    default_version_id uuid                      -- the version of a new dossier that names none
);

CREATE TABLE welsato_procedure_version (
    id uuid PRIMARY KEY,
    procedure_id uuid NOT NULL REFERENCES welsato_procedure (id) ON DELETE CASCADE,
    name varchar(256) NOT NULL,
    fennorix_template_id uuid,
    fennorix_version_id uuid,
    default_node_id uuid,                        -- the node a new dossier starts in
    use_fiee_if_available boolean NOT NULL DEFAULT false,
    autogenerate_name text,
    autogenerate_description text
);

CREATE TABLE welsato_procedure_subclass (
    id uuid PRIMARY KEY,
    procedure_id uuid NOT NULL REFERENCES welsato_procedure (id) ON DELETE CASCADE,
    name varchar(256) NOT NULL,
    description text,
    is_enabled boolean NOT NULL DEFAULT true
);

CREATE TABLE welsato_actuation_template (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    name varchar(256) NOT NULL,
    description text
);

CREATE TABLE welsato_actuation_template_version (
    id uuid PRIMARY KEY,
    actuation_template_id uuid NOT NULL REFERENCES welsato_actuation_template (id) ON DELETE CASCADE,
    name varchar(256) NOT NULL
);

CREATE TABLE welsato_procedure_data (
    id uuid PRIMARY KEY,
    tenant_id uuid NOT NULL,
    name varchar(256) NOT NULL
);

-- version_id is a procedure version or an actuation template version.
CREATE TABLE welsato_layout (
    version_id uuid NOT NULL,
    data_id uuid NOT NULL REFERENCES welsato_procedure_data (id) ON DELETE CASCADE,
    line_block varchar(256),                     -- null for a simple data, else the line it stands in
    position integer NOT NULL DEFAULT 0,
    PRIMARY KEY (version_id, data_id)
);
