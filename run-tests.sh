#!/usr/bin/env bash
# Builds the whole solution and runs the net48 tests under Mono (under Xvfb where no display is set).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Fennorix.slnx -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
status=0
# The WinForms tests need a display: without one, a virtual one.
display=(); [ -n "${DISPLAY:-}" ] || display=(xvfb-run -a)
"${display[@]}" mono "${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/*/bin/Debug/*.Tests.dll \
  -noshadow -parallel none | tee /tmp/fennorix-tests.out || status=$?
awk '/ Total: / && !/GRAND TOTAL/ { sub(/.* Total: /, ""); gsub(/[^0-9,]/, ""); split($0, n, ",");
       t += n[1]; e += n[2]; f += n[3]; s += n[4] }
     END { print t - e - f - s " passed, " e + f " failed, " s " skipped" }' /tmp/fennorix-tests.out
exit $status
