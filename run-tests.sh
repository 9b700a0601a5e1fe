#!/usr/bin/env bash
# Builds the whole solution, runs the net48 tests under Mono (under Xvfb where no display is set) and the
# net10.0 tests with dotnet test.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# No inotify instance per file watcher (the user's limit is 128): the sites the tests start don't change.
export MONO_MANAGED_WATCHER=disabled
dotnet build Fennorix.slnx -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
status=0
# The WinForms tests need a display: without one, a virtual one.
display=(); [ -n "${DISPLAY:-}" ] || display=(xvfb-run -a)
"${display[@]}" mono "${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/*/bin/Debug/*.Tests.dll \
  -noshadow -parallel none | tee /tmp/fennorix-tests.out || status=$?
# The net10.0 tests of the ASP.NET Core parts (027, 031-034).
dotnet test tests/Fennorix.Core.Tests/Fennorix.Core.Tests.csproj --no-build | tee /tmp/fennorix-core-tests.out || status=$?
awk '/ Total: / && !/GRAND TOTAL/ && !/Passed: / { sub(/.* Total: /, ""); gsub(/[^0-9,]/, ""); split($0, n, ",");
       t += n[1]; e += n[2]; f += n[3]; s += n[4] }
     /Failed: +[0-9]+, Passed: +[0-9]+, Skipped: +[0-9]+, Total: +[0-9]+/ { gsub(/[^0-9,]/, ""); split($0, n, ",");
       t += n[4]; f += n[1]; s += n[3] }
     END { print t - e - f - s " passed, " e + f " failed, " s " skipped" }' /tmp/fennorix-tests.out /tmp/fennorix-core-tests.out
exit $status
