#!/bin/bash
# Builds every project, starts MariaDB with the schema (db/setup.sh) and runs the tests under Mono and Xvfb; prints "N passed, N failed".
set -e
cd "$(dirname "$0")/.."
dotnet build Crystal.sln -nologo -v q -clp:ErrorsOnly
bash db/setup.sh
set +e
rm -f bin/TestResults.xml
MONO_IOMAP=all xvfb-run -a sh -c 'echo $$ > bin/runner.pid; exec mono bin/runner/xunit.console.exe bin/Crystal.Tests.dll -noappdomain -xml bin/TestResults.xml' > bin/test.log 2>&1 &
# The program's database threads are foreground threads that only its own exit ends, so the runner is
# stopped once it has written its results.
for i in $(seq 900); do grep -q "TEST EXECUTION SUMMARY" bin/test.log && [ -s bin/TestResults.xml ] && break; sleep 1; done
sleep 1; kill "$(cat bin/runner.pid)"; wait
cat bin/test.log
python3 - <<'PY'
import xml.etree.ElementTree as ET
a=ET.parse('bin/TestResults.xml').getroot().find('assembly')
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
exit(0 if a.get('failed') == '0' and a.get('errors', '0') == '0' and int(a.get('total')) > 0 else 1)
PY
