#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono (the command README and .ci/run use).
set -eo pipefail
cd "$(dirname "$0")"
dotnet build PMx.sln -v q -nologo
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe)
MONO_IOMAP=all timeout 1800 xvfb-run -a mono "$runner" tests/PMx.Tests/bin/Debug/net48/PMx.Tests.dll -noshadow -parallel none
