#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono (the command README and .ci/run use).
set -eo pipefail
cd "$(dirname "$0")"
dotnet build PMx.sln -v q -nologo
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe)
# A run that hangs gets SIGQUIT first, on which Mono prints every thread's stack (the test that hangs).
MONO_IOMAP=all xvfb-run -a timeout -s QUIT -k 30 1800 mono "$runner" tests/PMx.Tests/bin/Debug/net48/PMx.Tests.dll -noshadow -parallel none
