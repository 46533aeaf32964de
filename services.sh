# Sourced by start.sh and test.sh: lays out the install folder and starts the servers that AutoUpdate
# talks to here, and stops them when the calling script ends:
# - the SQL Server stand-in (stubs/sqlserver) on 127.0.0.1:14331, reached as db.update-server.example,
#   with db/schema.sql and a tVer row naming NEW_VERSION at ftp://localhost:FTP_PORT/;
# - Debian's pyftpdlib on 127.0.0.1:FTP_PORT, serving NEW_VERSION of YR_BC_Management (the stand-in).
NEW_VERSION=2.0
FTP_PORT=2121
INSTALL=/YR_BC_Management
RUN=$(mktemp -d)
STAND_IN=stubs/YR_BC_Management/bin/Debug/net48/YR_BC_Management.exe

grep -q ' db.update-server.example$' /etc/hosts || echo '127.0.0.1 db.update-server.example' >> /etc/hosts

# Under Mono the code's paths C:\YR_BC_Management\..., C://YR_BC_Management//... and the working
# folder meet in /YR_BC_Management when it is the working folder and holds a link C: to /.
mkdir -p "$INSTALL"
ln -sfn / "$INSTALL/C:"
[ -f "$INSTALL/Version.ini" ] || printf '[CONFIG]\r\nVersion=1.0\r\n' > "$INSTALL/Version.ini"
[ -f "$INSTALL/YR_BC_Management.exe" ] || cp "$STAND_IN" "$INSTALL/"

mkdir "$RUN/ftp"
cp "$STAND_IN" "$RUN/ftp/"
printf '[CONFIG]\r\nVersion=%s\r\n' "$NEW_VERSION" > "$RUN/ftp/Version.ini"
printf "INSERT INTO tVer (V_Ver, V_Url) VALUES ('%s', 'ftp://localhost:%s/');\n" "$NEW_VERSION" "$FTP_PORT" > "$RUN/tVer.sql"

/usr/bin/python3 stubs/sqlserver/tds_server.py "$RUN/data.sqlite3" db/schema.sql "$RUN/tVer.sql" &
SERVERS=$!
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$FTP_PORT" -d "$RUN/ftp" -u '<FTP_USER>' -P '<FTP_PASSWORD>' 2> "$RUN/ftp.log" &
SERVERS="$SERVERS $!"
trap 'kill $SERVERS 2>/dev/null; rm -rf "$RUN"' EXIT
for port in 14331 "$FTP_PORT"; do
    for _ in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done
done
