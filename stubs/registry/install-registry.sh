#!/bin/sh
# Stand-in for the installer's registry entries: writes what an installed machine holds, in Mono's
# registry (HKLM in /etc/mono/registry, HKCU in ~/.mono/registry), through Mono's C# shell.
#   ProgramPath   the folder of the built RETScreen.exe and RETScreenFC.exe, with a trailing /
#   InstallPath   the folder updates are applied to (the same folder)
#   installLang   English unless given
#   FullInstallVer (HKLM SOFTWARE\Microsoft\DataAccess) 2.8 unless given
# Usage: stubs/registry/install-registry.sh [language] [FullInstallVer]
set -e
PROGRAM_PATH="$(cd "$(dirname "$0")/../.." && pwd)/bin/"
LANGUAGE="${1:-English}"
MDAC="${2:-2.8}"
csharp -e "
var rs4 = @\"HKEY_LOCAL_MACHINE\SOFTWARE\RETScreen\RETScreen4\";
Microsoft.Win32.Registry.SetValue(rs4, \"ProgramPath\", \"$PROGRAM_PATH\");
Microsoft.Win32.Registry.SetValue(rs4, \"InstallPath\", \"$PROGRAM_PATH\");
Microsoft.Win32.Registry.SetValue(rs4, \"installLang\", \"$LANGUAGE\");
Microsoft.Win32.Registry.SetValue(@\"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\DataAccess\", \"FullInstallVer\", \"$MDAC\");
"
echo "ProgramPath=$PROGRAM_PATH installLang=$LANGUAGE FullInstallVer=$MDAC"
