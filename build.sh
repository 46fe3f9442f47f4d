#!/bin/bash
# Builds all parts and runs all tests: the tests start the stand-in web service themselves and
# open the client window under Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build VELRALIX.slnx -c Release
bash stubs/make-certs.sh
cd tests/bin/Release/net48
set +e
# -ac: the window still reaches Xvfb when the machine's host name changes after xvfb-run wrote its
# cookie for the old one (CI failed all window tests that way).
MONO_IOMAP=all xvfb-run -a -s "-ac -screen 0 1024x768x24" mono xunit.console.exe VELRALIX.Tests.dll -noshadow -parallel none | tee /tmp/fg-tests.out
rc=${PIPESTATUS[0]}
grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' /tmp/fg-tests.out | tail -1 |
  awk -F'[:,] *' '{ printf "%d passed, %d failed, %d skipped\n", $2 - $4 - $6 - $8, $4 + $6, $8 }'
exit $rc
