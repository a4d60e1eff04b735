#!/usr/bin/env bash
# Builds the site, creates its database (schema, then the stand-in data) and serves it on
# http://127.0.0.1:$PORT/ with fastcgi-mono-server4 behind nginx, until stopped.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
RUN=$PWD/run

dotnet build src -nologo -v q
rm -f src/App_Data/StockView.db
sqlite3 src/App_Data/StockView.db < src/App_Data/StockView.sql
sqlite3 src/App_Data/StockView.db < stubs/demo.sql
mkdir -p "$RUN" src/App_Data/Mail

cat > "$RUN/nginx.conf" <<CONF
daemon off; pid $RUN/nginx.pid; error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/nb; fastcgi_temp_path $RUN/nf; proxy_temp_path $RUN/np;
  uwsgi_temp_path $RUN/nu; scgi_temp_path $RUN/ns;
  server {
    listen 127.0.0.1:$PORT;
    root $PWD/src;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF

(cd src && exec fastcgi-mono-server4 /applications=/:"$PWD"/ /socket=tcp:127.0.0.1:$FCGI_PORT) &
trap 'kill $! 2>/dev/null' EXIT
echo "StockView: http://127.0.0.1:$PORT/StockView.aspx"
echo "Sign in first: http://127.0.0.1:$PORT/SignIn.aspx?UserCode=U10X (stand-in users: U10X, U9, UOFF, UNOTPL)"
nginx -c "$RUN/nginx.conf"
