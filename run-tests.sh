#!/usr/bin/env bash
# Builds the whole solution and runs the net48 tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Fennorix.slnx -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
status=0
mono "${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/Fennorix.Tests/bin/Debug/Fennorix.Tests.dll \
  -noshadow -parallel none | tee /tmp/fennorix-tests.out || status=$?
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/fennorix-tests.out |
  while read -r total errors failed skipped; do
    echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
  done
exit $status
