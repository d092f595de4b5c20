#!/usr/bin/env bash
# Starts a test directory: slapd on 127.0.0.1:<port> with the AD-like schema and entries beside this script,
# its files in <dir>. Admin: cn=admin,dc=example,dc=com / secret. Stop it with: kill $(cat <dir>/slapd.pid)
set -eu
here=$(cd "$(dirname "$0")" && pwd); dir=$1; port=$2
mkdir -p "$dir/db"
cat > "$dir/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
include $here/ad.schema
pidfile $dir/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
defaultsearchbase "dc=example,dc=com"
database mdb
suffix "dc=example,dc=com"
rootdn "cn=admin,dc=example,dc=com"
rootpw secret
directory $dir/db
CONF
slapd -f "$dir/slapd.conf" -h "ldap://127.0.0.1:$port/"
for i in $(seq 50); do ldapsearch -x -H "ldap://127.0.0.1:$port" -b "" -s base >/dev/null 2>&1 && break; sleep 0.1; done
ldapadd -x -H "ldap://127.0.0.1:$port" -D "cn=admin,dc=example,dc=com" -w secret -f "$here/entries.ldif" >/dev/null
