#!/bin/sh
# Builds every program, library, stand-in and test, then runs all tests under Mono and Xvfb.
# Ends with the line "N passed, N failed"; exits non-zero when the build or a test fails.
set -e
cd "$(dirname "$0")"
dotnet build GaltarixVRS.slnx -nologo -v q
export MONO_IOMAP=all
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
status=0
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" bin/*.Tests.dll -parallel none -noshadow -xml bin/TestResults.xml || status=$?
awk '/<assembly /{ match($0, / passed="[0-9]+"/); p += substr($0, RSTART + 9, RLENGTH - 10);
     match($0, / failed="[0-9]+"/); f += substr($0, RSTART + 9, RLENGTH - 10) }
     END { printf "%d passed, %d failed\n", p, f }' bin/TestResults.xml
exit $status
