#!/usr/bin/env bash
# Builds everything in Enterprise.sln, then runs every test assembly under Mono (Xvfb for WinForms);
# the last line is "N passed, N failed".
cd "$(dirname "$0")"
export MONO_IOMAP=all
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
if ! dotnet build Enterprise.sln -nologo -v q -clp:ErrorsOnly; then echo "0 passed, 1 failed"; exit 1; fi
shopt -s nullglob
pass=0; fail=0
for dll in tests/*.Tests/bin/Debug/*.Tests.dll; do
  out=$(xvfb-run -a mono "$runner" "$dll" -noshadow -noappdomain 2>&1); echo "$out" | grep -vE '^\s*$'
  line=$(echo "$out" | grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+' | tail -1)
  if [ -z "$line" ]; then fail=$((fail + 1)); continue; fi
  read -r t e f <<<"$(echo "$line" | grep -oE '[0-9]+' | tr '\n' ' ')"
  pass=$((pass + t - f - e)); fail=$((fail + f + e))
done
echo "$pass passed, $fail failed"
[ "$fail" -eq 0 ]
