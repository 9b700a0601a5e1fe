-- The template-version tables of the packages area, as far as the flow run time reads them, for
-- the tests to make small template versions in.
CREATE TABLE IF NOT EXISTS template_version (id uuid PRIMARY KEY, template_id uuid NOT NULL, name varchar(256));
CREATE TABLE IF NOT EXISTS template_data (id uuid PRIMARY KEY, template_version_id uuid NOT NULL, name varchar(256) NOT NULL,
    data_type varchar(256) NOT NULL, multiple boolean NOT NULL DEFAULT false, control_type integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS template_step_class (id uuid PRIMARY KEY, class_name varchar(512) NOT NULL);
CREATE TABLE IF NOT EXISTS template_step (id uuid PRIMARY KEY, template_version_id uuid NOT NULL, name varchar(256) NOT NULL,
    description text, template_step_class_id uuid NOT NULL, parent_template_step_id uuid, configuration_xml text);
CREATE TABLE IF NOT EXISTS template_step_addressee (template_step_id uuid NOT NULL, position integer NOT NULL, template_role_id uuid NOT NULL,
    PRIMARY KEY (template_step_id, position));
CREATE TABLE IF NOT EXISTS template_step_connection (id uuid PRIMARY KEY, template_version_id uuid NOT NULL, from_template_step_id uuid NOT NULL,
    from_connector_id varchar(64), to_template_step_id uuid NOT NULL, is_default boolean NOT NULL DEFAULT false, is_error boolean NOT NULL DEFAULT false);
