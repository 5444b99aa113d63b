#!/usr/bin/env bash
# Serves the Exam Time Table page on this machine, or runs its tests against it.
#   bash run.sh start   builds the stand-ins, loads a fresh database, serves the page until Ctrl-C
#   bash run.sh test    the same, then runs the tests over HTTP and stops what it started
# PostgreSQL (port 5499, as Web.config says), fastcgi-mono-server4 and nginx listen on 127.0.0.1 only.
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
run=/tmp/exam-timetable
port=${ETT_PORT:-8088}
pgbin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
export ETT_URL="http://127.0.0.1:$port/ExamTimeTable.aspx?Degree_code=50"
export ETT_DB="Host=127.0.0.1;Port=5499;Database=erp;Username=erp;Password=erp"

stop() {
  nginx -p $run -c $run/nginx.conf -s stop 2>/dev/null || true
  kill "$(cat $run/fastcgi.pid 2>/dev/null)" 2>/dev/null || true
  runuser -u postgres -- "$pgbin/pg_ctl" -D $run/pg -m fast stop >/dev/null 2>&1 || true
}

for project in stubs/*/*.csproj; do dotnet build "$project" -nologo -v q -clp:ErrorsOnly; done

stop
rm -rf $run /tmp/*-temp-aspnet-*
mkdir -p $run/pg
chown postgres $run/pg
trap stop EXIT
runuser -u postgres -- "$pgbin/initdb" -D $run/pg -A trust -U postgres --no-sync >/dev/null
runuser -u postgres -- "$pgbin/pg_ctl" -D $run/pg -l $run/pg/log -w \
  -o "-p 5499 -k $run/pg -c listen_addresses=127.0.0.1" start >/dev/null
psql -q -h 127.0.0.1 -p 5499 -U postgres -c "create role erp login password 'erp'" \
  -c "create database erp owner erp" -c "alter database erp set datestyle = 'ISO, MDY'"
psql -q -h 127.0.0.1 -p 5499 -U erp -d erp -v ON_ERROR_STOP=1 -f src/App_Data/schema.sql -f src/App_Data/sample.sql

fastcgi-mono-server4 --applications=/:$root/src --socket=tcp:127.0.0.1:9099 >$run/fastcgi.log 2>&1 &
echo $! > $run/fastcgi.pid
cat > $run/nginx.conf <<CONF
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  server {
    listen 127.0.0.1:$port;
    root $root/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9099;
    }
  }
}
CONF
nginx -p $run -c $run/nginx.conf
curl -sf -o /dev/null --retry 30 --retry-delay 2 --retry-all-errors --max-time 120 "$ETT_URL" \
  || { echo "the page did not open:"; curl -s "$ETT_URL" | sed 's/<[^>]*>//g' | grep -v '^\s*$' | head -40; exit 1; }

case "${1:-}" in
  start) echo "Open $ETT_URL (Ctrl-C stops)"; wait ;;
  test) dotnet test tests/ExamTimeTable.Tests -nologo ;;
  *) echo "usage: bash run.sh start|test"; exit 2 ;;
esac
