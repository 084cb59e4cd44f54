#!/bin/bash
# Installs what the build and tests need (Mono, Xvfb, PostgreSQL), starts PostgreSQL with the tests'
# role, records the host's install (stubs/install.sh), then builds and runs the tests. Run as root.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v pg_ctlcluster >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel xvfb postgresql >/dev/null
fi
pg_lsclusters -h | while read -r version cluster port rest; do
  # A server that answers is left as it is; a socket lock left by one that stopped unclean stops the start.
  pg_isready -q -p "$port" && continue
  rm -f "/var/run/postgresql/.s.PGSQL.$port.lock"
  pg_ctlcluster "$version" "$cluster" start
done
(cd / && su postgres -c "psql -q") <<'SQL'
DO $$BEGIN CREATE ROLE jtx LOGIN CREATEDB PASSWORD 'jtx'; EXCEPTION WHEN duplicate_object THEN NULL; END$$;
SQL
bash stubs/install.sh
export MONO_IOMAP=all TEMP="${TEMP:-/tmp}"
xvfb-run -a dotnet test tests
