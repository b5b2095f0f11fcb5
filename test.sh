#!/usr/bin/env bash
# Builds every project of MDA.sln and runs all tests under Mono (windows under Xvfb when there is
# no display). Ends with the line "N passed, N failed"; exits non-zero when the build or a test fails.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# the programs keep their local data (metadata caches) under $XDG_DATA_HOME: the tests get their own
export XDG_DATA_HOME="$PWD/install/TestData"
if ! dotnet build MDA.sln -nologo -clp:ErrorsOnly; then
  echo "build failed"; echo "0 passed, 1 failed"; exit 1
fi
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
result=install/Tests/TestResult.xml
xvfb=""
[ -z "${DISPLAY:-}" ] && command -v xvfb-run >/dev/null && xvfb="xvfb-run -a"
rm -f "$result"
# a runner that has written its results but does not exit within the bound is ended; its results count
timeout -k 10 1200 $xvfb mono "$runner" install/Tests/MDA.Tests.dll -noshadow -nologo -xml "$result"
code=$?
# the tests pack the client files into the install's ClientApp; with the packing's version left there, a client started by
# hand after a later build would bring those older libraries back over the build (ClientUpdate): without it, it brings none
rm -f install/ClientApp/manifest.version
if [ "$code" -ge 124 ] && [ -s "$result" ]; then echo "the runner did not exit after writing its results"; code=0; fi
[ -s "$result" ] || { echo "0 passed, 1 failed"; exit 1; }
count() { sed -n "s/.*<assembly [^>]* $1=\"\([0-9]*\)\".*/\1/p" "$result" | head -1; }
passed=$(count passed); failed=$(count failed); errors=$(count errors)
failed=$(( ${failed:-0} + ${errors:-0} ))
echo "${passed:-0} passed, $failed failed"
[ "$code" -eq 0 ] && [ "$failed" -eq 0 ] && [ "${passed:-0}" -gt 0 ]
