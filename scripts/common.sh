# Shared by start.sh, test.sh and stop.sh: installs what the machine lacks, builds, and starts or stops
# PostgreSQL, the mail stand-in, the FastCGI server and nginx. State (pids, logs, mail) lives in run/.
set -euo pipefail
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN=$ROOT/run
PGBIN=/usr/lib/postgresql/15/bin
# LANROMEX_PORT_OFFSET moves every port, so that two checkouts can run side by side; the moved database and
# mail ports reach the site through src/ports.config, which overrides Web.config's settings.
OFFSET=${LANROMEX_PORT_OFFSET:-0}
PGPORT=$((54329 + OFFSET)) WEBPORT=$((8080 + OFFSET)) FCGIPORT=$((9000 + OFFSET)) SMTPPORT=$((2525 + OFFSET))
export MONO_IOMAP=all
mkdir -p "$RUN"

install_missing() {
    local packages=()
    command -v mono >/dev/null || packages+=(mono-complete)
    command -v fastcgi-mono-server4 >/dev/null || packages+=(mono-fastcgi-server4)
    command -v nginx >/dev/null || [ -x /usr/sbin/nginx ] || packages+=(nginx-light)
    [ -x $PGBIN/initdb ] || packages+=(postgresql-15)
    command -v openssl >/dev/null || packages+=(openssl)
    if [ ${#packages[@]} -gt 0 ]; then
        apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${packages[@]}"
    fi
    # The mail stand-in's certificate, trusted machine-wide (and by Mono, through the ca-certificates hook).
    if [ ! -f /etc/lanromex/smtp.key ] || [ ! -f /usr/local/share/ca-certificates/lanromex-smtp.crt ]; then
        mkdir -p /etc/lanromex
        openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
            -keyout /etc/lanromex/smtp.key -out /etc/lanromex/smtp.crt 2>/dev/null
        cp /etc/lanromex/smtp.crt /usr/local/share/ca-certificates/lanromex-smtp.crt
        update-ca-certificates >/dev/null
    fi
}

build() {
    dotnet build "$ROOT/src/LanroMex.csproj" -nologo -v q -clp:ErrorsOnly
}

start_database() {
    local data
    data=$(mktemp -d /tmp/lanromex-pg.XXXXXX)
    chown postgres "$data"
    echo "$data" > "$RUN/pgdata"
    su postgres -s /bin/sh -c "$PGBIN/initdb -D $data -A trust -U postgres >/dev/null"
    su postgres -s /bin/sh -c "$PGBIN/pg_ctl -D $data -l $data/server.log -o '-p $PGPORT -k $data -h 127.0.0.1' -w start >/dev/null"
    psql -q -h 127.0.0.1 -p $PGPORT -U postgres -c "create database lanromex"
    for f in "$ROOT"/Database/*.sql; do
        psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p $PGPORT -U postgres -d lanromex -f "$f" >/dev/null
    done
}

start_site() {
    mkdir -p "$RUN/mail" "$RUN/nginx"
    rm -f "$ROOT/src/ports.config"
    if [ "$OFFSET" != 0 ]; then
        cat > "$ROOT/src/ports.config" <<CONF
<appSettings>
  <add key="sqlConString1" value="Host=127.0.0.1;Port=$PGPORT;Database=lanromex;Username=postgres;Pooling=true" />
  <add key="SmtpPort" value="$SMTPPORT" />
</appSettings>
CONF
    fi
    python3 "$ROOT/stubs/smtp_server.py" $SMTPPORT "$RUN/mail" /etc/lanromex/smtp.crt /etc/lanromex/smtp.key \
        > "$RUN/smtp.log" 2>&1 &
    echo $! > "$RUN/smtp.pid"
    fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FCGIPORT > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $RUN/nginx/body; fastcgi_temp_path $RUN/nginx/fastcgi;
    proxy_temp_path $RUN/nginx/proxy; uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
    server {
        listen 127.0.0.1:$WEBPORT;
        location / {
            root $ROOT/src;
            fastcgi_pass 127.0.0.1:$FCGIPORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
    /usr/sbin/nginx -c "$RUN/nginx.conf" > "$RUN/nginx/stdout.log" 2>&1 &
    echo $! > "$RUN/nginx.pid"
    # The first request starts the application and compiles the sign-in view.
    for i in $(seq 1 180); do
        if curl -sf -o /dev/null "http://127.0.0.1:$WEBPORT/Login/AuthenticateLogin"; then return 0; fi
        sleep 1
    done
    echo "the site did not answer; see $RUN/fastcgi.log" >&2
    return 1
}

stop_all() {
    for name in nginx fastcgi smtp; do
        if [ -f "$RUN/$name.pid" ]; then
            kill "$(cat "$RUN/$name.pid")" 2>/dev/null || true
            rm -f "$RUN/$name.pid"
        fi
    done
    if [ -f "$RUN/pgdata" ]; then
        local data
        data=$(cat "$RUN/pgdata")
        su postgres -s /bin/sh -c "$PGBIN/pg_ctl -D $data -m fast -w stop >/dev/null" || true
        rm -rf "$data" "$RUN/pgdata"
    fi
}
