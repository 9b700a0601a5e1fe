#!/usr/bin/env bash
# Creates the platform's PostgreSQL database on 127.0.0.1 (role and database "fennorix", password
# "fennorix") with its schema and seed, dropping any earlier one. Run as root or as postgres.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
as_postgres() { if [ "$(id -un)" = postgres ]; then "$@"; else su postgres -c "$(printf '%q ' "$@")"; fi; }
as_postgres psql -v ON_ERROR_STOP=1 -q <<'SQL'
DROP DATABASE IF EXISTS fennorix WITH (FORCE);
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'fennorix') THEN
    CREATE ROLE fennorix LOGIN PASSWORD 'fennorix';
  END IF;
END $$;
CREATE DATABASE fennorix OWNER fennorix;
SQL
export PGPASSWORD=fennorix
# The base files first, then each back-end area's own tables and seed rows.
for f in "$here/schema.sql" "$here"/schema-*.sql "$here/seed.sql" "$here"/seed-*.sql; do
  [ -f "$f" ] && psql -h 127.0.0.1 -U fennorix -d fennorix -v ON_ERROR_STOP=1 -q -f "$f"
done
echo "database fennorix created"
