#!/bin/bash
# Builds the program, the stand-ins and the tests, then runs the tests under Mono inside Xvfb with a fresh
# HOME (the registry and the AppData folder live under it). Ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
PROJECT=tests/RaltalinRedovisning.Tests/RaltalinRedovisning.Tests.csproj
dotnet build "$PROJECT" -c Release -nologo -v q || exit 1
RUNNER="$(dotnet msbuild "$PROJECT" -getProperty:Pkgxunit_runner_console)/tools/net48/xunit.console.exe"
TEST_HOME="$(mktemp -d)"
trap 'rm -rf "$TEST_HOME"' EXIT
LOG="$TEST_HOME/xunit.log"
HOME="$TEST_HOME" TMPDIR="$TEST_HOME" LANG=sv_SE.UTF-8 MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" \
    mono "$RUNNER" tests/RaltalinRedovisning.Tests/bin/Release/net48/RaltalinRedovisning.Tests.dll -parallel none 2>&1 | tee "$LOG"
TOTALS="$(grep -E 'Total: [0-9]+' "$LOG" | tail -1)"
count() { echo "$TOTALS" | sed -E "s/.*$1: ([0-9]+).*/\\1/"; }
if [ -z "$TOTALS" ]; then TOTAL=0; FAILED=0; ERRORS=1; SKIPPED=0
else TOTAL="$(count Total)"; FAILED="$(count Failed)"; ERRORS="$(count Errors)"; SKIPPED="$(count Skipped)"; fi
PASSED=$((TOTAL - FAILED - SKIPPED))
echo "$PASSED passed, $((FAILED + ERRORS)) failed"
[ "$PASSED" -gt 0 ] && [ $((FAILED + ERRORS)) -eq 0 ]
