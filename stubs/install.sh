#!/bin/sh
# Stand-in for the host's installer: records, as the installer does, where the host's files are
# (InstallLocation: stubs/host) and where connection files go ("Connections File Path") under
# SOFTWARE\ESRI\JTX in Mono's machine registry ($MONO_REGISTRY_PATH, else /etc/mono/registry).
set -e
here=$(cd "$(dirname "$0")" && pwd)
key=${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/esri/jtx
mkdir -p "$key"
cat > "$key/values.xml" <<XML
<values><value name="InstallLocation" type="string">$here/host</value><value name="Connections File Path" type="string">${JTX_CONNECTIONS:-%HOME%/.jtx/connections}</value></values>
XML
