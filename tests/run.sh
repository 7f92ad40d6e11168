#!/usr/bin/env bash
# Builds the setup program, runs it under Mono as a user would and checks what it leaves in the temp folder.
cd "$(dirname "$0")/.." && dotnet build src -nologo -v q || exit 1
exe=src/bin/Debug/net48/WakeUpAirSetup.exe
tmp=$(mktemp -d)
package=$tmp/WakeUpAirInstaller64.msi
pass=0 fail=0
check()
{
    if "${@:2}"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAILED: $1"; fi
}
run()
{
    TMPDIR=$tmp MONO_LOG_LEVEL=debug MONO_LOG_MASK=io-layer-process mono $exe 2>/dev/null
}

out=$(run)
check "64-bit package copied out whole" cmp -s src/WakeUpAirInstaller64.msi $package
check "shell asked to open it" grep -qF "process_create: Exec prog [$package]" <<<"$out"

yes "left by an earlier run" | head -c 4096 >$package
run >/dev/null
check "earlier copy replaced whole" cmp -s src/WakeUpAirInstaller64.msi $package

check "32-bit package embedded" grep -aqF WakeUpAirSetup.WakeUpAirInstaller.msi $exe

rm -rf "$tmp"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
