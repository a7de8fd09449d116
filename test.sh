#!/bin/bash
# Buduje całość i uruchamia wszystkie testy: okna na Xvfb, obie witryny i zastępstwo SQL Server
# na czas testów; wszystko, co uruchomił, zatrzymuje na końcu.
set -e
cd "$(dirname "$0")"
export LANG=C.UTF-8 DISPLAY=:99
dotnet build -nodeReuse:false -p:UseSharedCompilation=false
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
Xvfb :99 -screen 0 1024x768x24 &
mono stubs/SqlServer/bin/SqlServer.exe 007_SklepSQLAspNet/Sklep.sql &
./serve 005_ReversiAspNet/src 8005 &
./serve 007_SklepSQLAspNet/src 8007 &
for port in 1433 8005 8007; do
	timeout 30 bash -c "until (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.2; done"
done
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Testy/bin/Testy.dll
