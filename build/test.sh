#!/usr/bin/env bash
# Builds every project and runs all tests under Mono; exits non-zero when the build or any test fails.
set -eo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build Valreren.slnx -nologo -v:minimal -clp:ErrorsOnly
results=bin/Valreren.Tests/results.xml
status=0
xvfb-run -a mono bin/Valreren.Tests/xunit.console.exe bin/Valreren.Tests/Valreren.Tests.dll -noshadow -parallel none -xml "$results" || status=$?
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print(f"{int(a.get('passed'))} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {int(a.get('skipped'))} skipped")
PY
exit $status
