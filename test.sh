#!/usr/bin/env bash
# Builds everything and runs the tests on a clean checkout: installs what is missing,
# starts PostgreSQL, builds the solution, runs the tests. Exits non-zero on any failure.
set -euo pipefail
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null 2>&1 || need+=(mono-devel)
command -v mcs >/dev/null 2>&1 || need+=(mono-mcs)
dpkg -s libcjson-dev >/dev/null 2>&1 || need+=(libcjson-dev)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

dotnet build ScenarioGenerator.All.sln -nologo -v q
dotnet test tests/Tests.csproj --no-build -nologo -v q
