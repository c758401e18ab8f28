#!/usr/bin/env bash
# Starts the SQL Server stand-in: installs and starts MariaDB, creates the LabManualDB database and
# its login, loads the schema, then builds the TDS stand-in and starts it in the background on the
# port in settings.json. Running it again restarts the stand-in and keeps the stored rows.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
port=$(sed -n 's/.*"Port": *\([0-9]*\).*/\1/p' "$here/settings.json")

if ! dpkg -s mariadb-server >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS LabManualDB;
CREATE USER IF NOT EXISTS 'labmanual'@'localhost' IDENTIFIED BY 'LabManual-Local-1';
GRANT ALL PRIVILEGES ON LabManualDB.* TO 'labmanual'@'localhost';
SQL
mariadb LabManualDB < "$root/001_Zalvotor/LabManualDB.sql"

dotnet build "$here/SqlServer.csproj" -c Release -o "$here/bin/run" >/dev/null
listening() { (: < "/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
if [ -f "$here/bin/sqlserver.pid" ]; then
    kill "$(cat "$here/bin/sqlserver.pid")" 2>/dev/null || true
    for _ in $(seq 1 50); do listening || break; sleep 0.2; done
fi
if listening; then
    echo "Port $port is taken by another program; stop it first" >&2
    exit 1
fi
nohup dotnet "$here/bin/run/SqlServer.dll" > "$here/bin/sqlserver.log" 2>&1 &
echo $! > "$here/bin/sqlserver.pid"
for _ in $(seq 1 100); do
    if listening; then
        echo "SQL Server stand-in listening on 127.0.0.1:$port"
        exit 0
    fi
    sleep 0.2
done
echo "SQL Server stand-in did not start; see $here/bin/sqlserver.log" >&2
exit 1
