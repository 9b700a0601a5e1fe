#!/usr/bin/env bash
# Starts Debian's slapd on ldap://127.0.0.1:3890 with the small directory of directory.ldif (base
# dc=fennorix,dc=local, anonymous reads), in a fresh data folder each time. Run as root.
# Stop it with: kill "$(cat /tmp/fennorix-ldap/slapd.pid)"
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dir=/tmp/fennorix-ldap
[ -f "$dir/slapd.pid" ] && kill "$(cat "$dir/slapd.pid")" 2>/dev/null && sleep 1
rm -rf "$dir" && mkdir -p "$dir/data"
cat > "$dir/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
modulepath /usr/lib/ldap
moduleload back_mdb
pidfile $dir/slapd.pid
database mdb
suffix "dc=fennorix,dc=local"
rootdn "cn=admin,dc=fennorix,dc=local"
rootpw fennorix
directory $dir/data
CONF
slapadd -f "$dir/slapd.conf" -l "$here/directory.ldif"
slapd -f "$dir/slapd.conf" -h ldap://127.0.0.1:3890/
echo "slapd listening on ldap://127.0.0.1:3890 (dc=fennorix,dc=local)"
# The default tenant's security provider for this directory (the database of db/postgresql/create.sh); its NetBIOS
# name, which the log-on pages give as its value, is not the platform's own provider's FENNORIX.
PGPASSWORD=fennorix psql -h 127.0.0.1 -U fennorix -d fennorix -v ON_ERROR_STOP=1 -q <<'SQL'
DELETE FROM security_provider WHERE id = '8f1c2d3e-0000-4000-8000-000000000006';
INSERT INTO security_provider (id, tenant_id, name, directory_type, enabled, fqdn, netbios_name)
VALUES ('8f1c2d3e-0000-4000-8000-000000000006', '8f1c2d3e-0000-4000-8000-000000000001', 'Directory', 'Ldap', true,
        '127.0.0.1:3890/dc=fennorix,dc=local', 'DIRECTORY');
SQL
echo "security provider 'Directory' registered for the default tenant"
