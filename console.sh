#!/usr/bin/env bash
# Starts or stops the web console (008) on this machine:
#   ./console.sh start   builds, lays out the site in out/site, starts the stand-in dispatch server,
#                        Xvfb, fastcgi-mono-server4 and nginx on 127.0.0.1, and prints the URL
#   ./console.sh stop    stops them
# Ports: WEB_PORT (8088), FCGI_PORT (9099), SERVER_PORT (4021); NO_BUILD=1 skips the build;
# OUT (out) the folder of the site, logs and pids; XVFB_DISPLAY (77) the display started.
cd "$(dirname "$0")"
root=$(pwd); out=${OUT:-$root/out}; site=$out/site
WEB_PORT=${WEB_PORT:-8088}; FCGI_PORT=${FCGI_PORT:-9099}; SERVER_PORT=${SERVER_PORT:-4021}

stop() {
  [ -f "$out/nginx.pid" ] && nginx -c "$out/nginx.conf" -s stop 2>/dev/null
  for p in fcgi server xvfb; do
    [ -f "$out/$p.pid" ] && kill -- -"$(cat "$out/$p.pid")" 2>/dev/null
    rm -f "$out/$p.pid"
  done
  rm -f "$out/nginx.pid"
}

start() {
  stop
  if [ -z "$NO_BUILD" ]; then dotnet build Enterprise.sln -nologo -v q -clp:ErrorsOnly || exit 1; fi
  rm -rf "$site"; mkdir -p "$site/bin" "$out/tmp"
  cp -r 008_CylaVanWebConsole/web/. "$site/"
  cp -r 008_CylaVanWebConsole/bin/Debug/. "$site/bin/"
  (cd "$site" && mkdir -p Log log Templates Audio GeocodingScripts images/DeviceIcons/Main)
  sed -i "s|key=\"port\" value=\"[0-9]*\"|key=\"port\" value=\"$SERVER_PORT\"|" "$site/web.config"
  export MONO_IOMAP=all
  if [ -z "$DISPLAY" ]; then
    setsid Xvfb :${XVFB_DISPLAY:-77} -nolisten tcp > "$out/xvfb.log" 2>&1 & echo $! > "$out/xvfb.pid"
    export DISPLAY=:${XVFB_DISPLAY:-77}
  fi
  setsid bash -c "sleep infinity | exec mono stubs/Server/bin/Debug/CylaVan.StandInServer.exe --port $SERVER_PORT" \
    > "$out/server.log" 2>&1 & echo $! > "$out/server.pid"
  setsid fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$FCGI_PORT \
    > "$out/fcgi.log" 2>&1 & echo $! > "$out/fcgi.pid"
  cat > "$out/nginx.conf" <<CONF
worker_processes 1; pid $out/nginx.pid; error_log $out/nginx-error.log;
events { worker_connections 64; }
http {
  access_log off; client_body_temp_path $out/tmp; fastcgi_temp_path $out/tmp;
  proxy_temp_path $out/tmp; uwsgi_temp_path $out/tmp; scgi_temp_path $out/tmp;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$WEB_PORT;
    root $site;
    location / {
      index Default21.aspx;
      fastcgi_index Default21.aspx;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_read_timeout 300;
    }
  }
}
CONF
  nginx -c "$out/nginx.conf" || exit 1
  for i in $(seq 1 120); do
    code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$WEB_PORT/Login.aspx")
    [ "$code" = 200 ] && { echo "http://127.0.0.1:$WEB_PORT/"; return 0; }
    sleep 1
  done
  echo "the console did not answer; see $out/*.log" >&2; return 1
}

case "$1" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
