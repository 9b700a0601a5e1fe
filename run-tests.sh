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
# A run that outlasts 20 minutes (it takes under 5) is stuck: the watchdog writes down the test it stopped in
# and what its mono process waits on, which is printed last, and ends it.
rm -f /tmp/fennorix-stuck.out
( set +e; sleep 1200; parents=$$; x=$(pgrep -d, -P $$ -x xvfb-run) && parents=$parents,$x
  m=$(pgrep -P "$parents" -f "^mono .*xunit\.console\.exe") || exit 0
  { echo "The test run (mono $m) was stuck after 1200 s. Its threads (how many, name, kernel wait, system call):"
    for t in /proc/$m/task/*; do echo "$(cat $t/comm) $(cat $t/wchan) $(cut -d' ' -f1 $t/syscall)"; done | sort | uniq -c
    echo "Its child processes, its connections (how many, state, peer) and the database's busy sessions:"
    ps -o pid,stat,wchan:24,args --ppid "$m"
    ss -tanp | grep "pid=$m," | grep -v LISTEN | awk '{print $1, $5}' | sort | uniq -c | sort -rn | head -8
    PGPASSWORD=fennorix psql -h 127.0.0.1 -U fennorix -d fennorix -Atc "SELECT pid, state, wait_event_type,
      left(query, 80) FROM pg_stat_activity WHERE state <> 'idle' AND pid <> pg_backend_pid()"
    echo "The test it stopped in:"; grep "\[STARTING\]" /tmp/fennorix-tests.out | tail -1
  } > /tmp/fennorix-stuck.out 2>&1; kill -9 "$m" ) 2>/dev/null & watchdog=$!
"${display[@]}" mono "${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/*/bin/Debug/*.Tests.dll \
  -noshadow -parallel none -verbose | tee /tmp/fennorix-tests.out | grep -v "\] Time: \|\[STARTING\]" || status=$?
pkill -P $watchdog sleep || true
# The net10.0 tests of the ASP.NET Core parts (027, 031-034).
dotnet test tests/Fennorix.Core.Tests/Fennorix.Core.Tests.csproj --no-build | tee /tmp/fennorix-core-tests.out || status=$?
awk '/ Total: / && !/GRAND TOTAL/ && !/Passed: / { sub(/.* Total: /, ""); gsub(/[^0-9,]/, ""); split($0, n, ",");
       t += n[1]; e += n[2]; f += n[3]; s += n[4] }
     /Failed: +[0-9]+, Passed: +[0-9]+, Skipped: +[0-9]+, Total: +[0-9]+/ { gsub(/[^0-9,]/, ""); split($0, n, ",");
       t += n[4]; f += n[1]; s += n[3] }
     END { print t - e - f - s " passed, " e + f " failed, " s " skipped" }' /tmp/fennorix-tests.out /tmp/fennorix-core-tests.out
[ ! -f /tmp/fennorix-stuck.out ] || cat /tmp/fennorix-stuck.out
exit $status
