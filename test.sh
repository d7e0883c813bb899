#!/usr/bin/env bash
# Builds everything and runs the tests on a clean checkout: installs what is missing,
# starts PostgreSQL, builds the solution, runs the tests. Exits non-zero on any failure.
set -euo pipefail
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null 2>&1 || need+=(mono-devel)
command -v mcs >/dev/null 2>&1 || need+=(mono-mcs)
dpkg -s libcjson-dev >/dev/null 2>&1 || need+=(libcjson-dev)
command -v gcc >/dev/null 2>&1 || need+=(gcc)
command -v make >/dev/null 2>&1 || need+=(make)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

# PostgreSQL for the DatabaseLayer: the role and database of its default connection setting.
command -v pg_ctlcluster >/dev/null 2>&1 || {
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
}
pg_lsclusters -h | grep -q online || pg_ctlcluster 15 main start
su postgres -c "psql -qtAc \"select 1 from pg_roles where rolname='xen'\"" | grep -q 1 \
  || su postgres -c "psql -qc \"create role xen login password 'xen'\""
su postgres -c "psql -qtAc \"select 1 from pg_database where datname='xen'\"" | grep -q 1 \
  || su postgres -c "createdb -O xen xen"

# The native stand-ins (XenDLL.dll, licensegeneratordll.dll) that 006 copies beside its output.
make -s -C stubs/XenDLL
make -s -C stubs/licensegeneratordll

dotnet build ScenarioGenerator.All.sln -nologo -v q
dotnet test tests/Tests.csproj --no-build -nologo -v q
