#!/bin/bash
# Builds every project, starts MariaDB with the schema (db/setup.sh) and runs the tests under Mono and Xvfb; prints "N passed, N failed".
set -e
cd "$(dirname "$0")/.."
dotnet build Crystal.sln -nologo -v q -clp:ErrorsOnly
bash db/setup.sh
set +e
MONO_IOMAP=all xvfb-run -a mono bin/runner/xunit.console.exe bin/Crystal.Tests.dll -noappdomain -xml bin/TestResults.xml | tee bin/test.log
rc=${PIPESTATUS[0]}
python3 - <<'PY'
import xml.etree.ElementTree as ET
a=ET.parse('bin/TestResults.xml').getroot().find('assembly')
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
exit $rc
