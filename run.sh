#!/bin/sh
set -e
cd "$(dirname "$0")"
service mariadb start
mysql -e "CREATE DATABASE IF NOT EXISTS por; CREATE USER IF NOT EXISTS por@localhost IDENTIFIED BY 'por'; GRANT ALL ON por.* TO por@localhost"
dotnet build src/POR.csproj
pgrep -f fastcgi-mono-server4 > /dev/null || fastcgi-mono-server4 /applications=/:"$PWD/src/POR" /socket=tcp:127.0.0.1:9000 > /dev/null 2>&1 &
pgrep nginx > /dev/null || nginx -p "$PWD" -c nginx.conf > /dev/null 2>&1
