-- Work queues: the user who checked a queue's task out (its lock holder), kept beside the
-- task's addressee, the queue; the check-out writes it, the check-in clears it, the work-queue
-- lists read it (LockedById, TakenBy).
ALTER TABLE flow_step_to ADD COLUMN locked_by uuid;
