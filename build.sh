#!/usr/bin/env bash
# ./build.sh        restore and build every part in TopoSuite.slnx
# ./build.sh test   build, then run all tests under Mono (WinForms ones under Xvfb)
set -e
cd "$(dirname "$0")"
dotnet build TopoSuite.slnx -c Debug -nologo -v q
[ "$1" = "test" ] || exit 0
# The runner runs from the tests' folder: TopoService reads the running program's config, and the
# TopoService tests add their section to this copy's xunit.console.exe.config.
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* tests/bin/Debug/net48/
runner=tests/bin/Debug/net48/xunit.console.exe
results=tests/bin/results.xml
rc=0
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -noappdomain -xml "$results" || rc=$?
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
exit $rc
