#!/bin/bash
# Builds and starts the program: the store stand-in (stubs/) with its seed data, mono-fastcgi-server4
# on a copy of the web root, and nginx in front of it; prints the home page's address, then runs
# until it is stopped (Ctrl-C or SIGTERM stops all three).
# Usage: ./start.sh [web port (8080)] [store port (8081)] [run folder (/tmp/ita-WEBPORT)]
set -e
cd "$(dirname "$0")"
WEB=${1:-8080}; STORE=${2:-8081}; RUN=${3:-/tmp/ita-$WEB}; FASTCGI=$((WEB + 1000))
dotnet build -nologo -v q src/ITA/ITA.csproj >&2
dotnet build -nologo -v q stubs/Store.csproj >&2
rm -rf "$RUN"; mkdir -p "$RUN/www"
cp -r src/ITA/*.aspx src/ITA/Global.asax src/ITA/bin "$RUN/www/"
sed "s|localhost:8081|localhost:$STORE|" src/ITA/web.config > "$RUN/www/web.config"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  server {
    listen 127.0.0.1:$WEB;
    root $RUN/www;
    index default.aspx;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FASTCGI;
    }
  }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null' EXIT INT TERM
mono stubs/bin/Store.exe "$STORE" stubs/seed.txt > "$RUN/store.log" 2>&1 &
fastcgi-mono-server4 /applications=/:"$RUN/www/" /socket=tcp:127.0.0.1:$FASTCGI > "$RUN/fastcgi.log" 2>&1 &
nginx -c "$RUN/nginx.conf" -p "$RUN" &
until curl -sf -o /dev/null "http://127.0.0.1:$WEB/"; do sleep 1; done
echo "http://localhost:$WEB/"
wait
