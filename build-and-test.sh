#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono (the command README and .ci/run use).
set -eo pipefail
cd "$(dirname "$0")"
dotnet build PMx.sln -v q -nologo
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe)
# The tests run under a HOME of their own: they write the per-user strings workbook and settings, and
# Mono's file dialog opens in the folder it last used there (a folder since deleted made it refuse the
# test's file with a message box that nothing answered, and the run hung).
home=$(mktemp -d) log=$(mktemp)
trap 'rm -rf "$home" "$log"' EXIT
rc=0
# A run that hangs gets SIGQUIT first, on which Mono prints every thread's stack, and the test that
# hangs is named again last, where a shortened log still shows it.
HOME="$home" MONO_IOMAP=all xvfb-run -a timeout -s QUIT -k 30 1800 mono "$runner" tests/PMx.Tests/bin/Debug/net48/PMx.Tests.dll -noshadow -parallel none 2>&1 | tee "$log" || rc=$?
case $rc in 124|137) grep -o 'at PMx\.Tests\.[A-Za-z]*Tests\.[A-Za-z]* ' "$log" | tail -1 | sed 's/^at /Hung in: /' ;; esac
exit $rc
