#!/usr/bin/env bash
# Builds everything and runs the xunit tests under Mono with a virtual display; ends with "N passed, N failed".
set -u
out=$(mktemp)
cd "$(dirname "$0")"
dotnet build Tests.csproj -nologo -v q || exit 1
export MONO_IOMAP=all
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
timeout 900 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" bin/Debug/net48/Tests.dll -noshadow -parallel none "$@" | tee "$out"
rc=${PIPESTATUS[0]}
total=$(grep -oE "Total: [0-9]+" "$out" | tail -1 | grep -oE "[0-9]+")
failed=$(grep -oE "Failed: [0-9]+" "$out" | tail -1 | grep -oE "[0-9]+")
errors=$(grep -oE "Errors: [0-9]+" "$out" | tail -1 | grep -oE "[0-9]+")
skipped=$(grep -oE "Skipped: [0-9]+" "$out" | tail -1 | grep -oE "[0-9]+")
failed=$(( ${failed:-0} + ${errors:-0} ))
echo "$(( ${total:-0} - failed - ${skipped:-0} )) passed, $failed failed"
[ -n "${total:-}" ] && [ "$rc" -eq 0 ]
