#!/bin/sh
# Builds every program, library, stand-in and test, then runs all tests under Mono and Xvfb,
# one test assembly per runner process (WinForms under Mono keeps to one application domain).
# Ends with the line "N passed, N failed"; exits non-zero when the build or a test fails.
set -e
cd "$(dirname "$0")"
dotnet build GaltarixVRS.slnx -nologo -v q
export MONO_IOMAP=all
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
status=0
rm -f bin/*.TestResults.xml
for tests in bin/*.Tests.dll; do
    name=$(basename "$tests" .dll)
    xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" "$tests" -parallel none -noshadow \
        -xml "bin/$name.TestResults.xml" || status=1
done
cat bin/*.TestResults.xml | awk '/<assembly /{
     match($0, / passed="[0-9]+"/); p += substr($0, RSTART + 9, RLENGTH - 10);
     match($0, / failed="[0-9]+"/); f += substr($0, RSTART + 9, RLENGTH - 10) }
     END { printf "%d passed, %d failed\n", p, f; if (NR == 0) exit 1 }'
exit $status
