-- The stage alerts of flows, one a member and kind (expected time or overdue): when each was
-- delivered, and when and by whom it was read.
CREATE TABLE flow_stage_to (
    tenant_id uuid NOT NULL,
    flow_id uuid NOT NULL REFERENCES flow (id) ON DELETE CASCADE,
    stage_id uuid NOT NULL,
    member_id uuid NOT NULL,
    is_expected_time boolean NOT NULL,
    delivered timestamptz,
    push_delivered timestamptz,
    read timestamptz,
    read_by uuid,
    PRIMARY KEY (flow_id, stage_id, member_id, is_expected_time)
);
