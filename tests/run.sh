#!/usr/bin/env bash
# Valdatia's tests: starts the site the README's way on a free port and checks each job with curl.
cd "$(dirname "$0")/.."
export PORT=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
export RUN_DIR=$(mktemp -d)
U=http://127.0.0.1:$PORT
H=$U/Hoja_de_asistencia
db=src/App_Data/db_draronix.sqlite
jar=$RUN_DIR/cookies
tag=test$$
pass=0
fail=0

check()
{
    if eval "$2"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi
}
# Every value goes in as a sqlite3 parameter: :t the test's tag, :h the test's sheet.
sql()
{
    sqlite3 "$db" ".param set :t '$tag'" ".param set :h ${hoja:-0}" "$1"
}
get()
{
    curl -s -b "$jar" -c "$jar" "$@"
}
login()
{
    rm -f "$jar"
    get -o /dev/null -w '%{redirect_url}' --data-urlencode "correo=$1@$tag" --data-urlencode "contraseña=$2" $U/Acceso/Login
}
# post PATH field=value...: takes the anti-forgery token from the form at PATH and posts the fields there.
post()
{
    local path=$1 token args=()
    shift
    token=$(get $H/$path | grep -o 'RequestVerificationToken" type="hidden" value="[^"]*' | sed 's/.*"//')
    for a in "$@"; do args+=(--data-urlencode "$a"); done
    get -o $RUN_DIR/page -w '%{http_code}' --data-urlencode "__RequestVerificationToken=$token" "${args[@]}" $H/$path
}
cleanup()
{
    kill $(cat $RUN_DIR/*.pid) 2>/dev/null
    sql "DELETE FROM Hoja_de_asistencia WHERE id_contrato IN (SELECT id FROM contrato WHERE nombre = :t);
         DELETE FROM contrato WHERE nombre = :t; DELETE FROM empresa WHERE razon_social = :t;
         DELETE FROM trabajador WHERE nombre = :t; DELETE FROM usuario WHERE correo LIKE '%@' || :t; DROP TRIGGER IF EXISTS falla_$tag;"
    rm -f src/Scripts/modernizr-$tag.js $login_css; rmdir src/Scripts 2>/dev/null
}
trap cleanup EXIT

mkdir -p src/Scripts && touch src/Scripts/modernizr-$tag.js
login_css=src/Content/LoginStyles.css
[ -e $login_css ] && login_css= || touch $login_css
./start.sh || exit 1
for i in $(seq 60); do [ "$(get -o /dev/null -w '%{http_code}' $H/Index)" = 302 ] && break; sleep 1; done
for rol in 1 2 3; do sql "INSERT INTO usuario (nombre, correo, contraseña, id_rol) VALUES ('U' || $rol || :t, $rol || '@' || :t, 'secreta', $rol);"; done
hoja=$(sql "INSERT INTO contrato (nombre) VALUES (:t); INSERT INTO empresa (razon_social) VALUES (:t); INSERT INTO trabajador (nombre) VALUES (:t);
    INSERT INTO Hoja_de_asistencia (id_empresa, id_usuario, fecha_asistencia, hora_inicio, id_contrato, trabajo_realizado, id_trabajador)
    SELECT e.id, u.id, '2026-01-02 00:00:00', '09:00', c.id, 'hecho ' || :t, t.id FROM empresa e, usuario u, contrato c, trabajador t
    WHERE e.razon_social = :t AND u.correo = '1@' || :t AND c.nombre = :t AND t.nombre = :t RETURNING id;")
ids="id_contrato=$(sql "SELECT id FROM contrato WHERE nombre = :t") id_usuario=$(sql "SELECT id FROM usuario WHERE correo = '1@' || :t")"

# start, session guard
check "no session goes to the login form" '[ "$(get -o /dev/null -w "%{redirect_url}" $H/Index)" = $U/Acceso/Login ] && get $U/Acceso/Login | grep -q "name=\"contraseña\""'
check "layout renders the bundles, the login styles as a stylesheet" 'get $U/Acceso/Login > $RUN_DIR/page && grep -q "<script src=\"/Scripts/modernizr-$tag.js\"" $RUN_DIR/page && grep -q "<link href=\"/Content/LoginStyles.css\" rel=\"stylesheet\"" $RUN_DIR/page'
# login
check "a Tecnico lands on Index_tecnico" '[ "$(login 2 secreta)" = $H/Index_tecnico ]'
check "a Usuario lands on Index_user" '[ "$(login 3 secreta)" = $H/Index_user ]'
check "a wrong password shows the form with a message" '[ -z "$(login 1 mala)" ] && get -d correo=1@$tag $U/Acceso/Login | grep -q incorrecta'
check "an Administrador lands on Index and keeps the session" '[ "$(login 1 secreta)" = $U/ ] && [ "$(get -o /dev/null -w "%{http_code}" $H/Index)" = 200 ]'
# lists and details
list=$(get $H/Index)
check "Index lists the related names" 'echo "$list" | grep -c ">$tag<" | grep -q 3 && echo "$list" | grep -q ">U1$tag<"'
check "Index links rows with images" 'echo "$list" | grep -q "<a href=\"/Hoja_de_asistencia/Delete/$hoja\"><img alt=\"Borrar\""'
check "Details: 200, 404 unknown, 400 no id" '[ "$(for p in Details/$hoja Details/0 Details; do get -o /dev/null -w "%{http_code} " $H/$p; done)" = "200 404 400 " ]'
check "Index_user lists the sheet" 'get $H/Index_user | grep -q "hecho $tag"'
# create, edit, delete
check "Create saves and lists" '[ $(post Create $ids fecha_asistencia=2026-03-04 trabajo_realizado=nuevo$tag) = 302 ] && get $H/Index | grep -q nuevo$tag'
check "Create with a bad date shows the error" '[ $(post Create $ids fecha_asistencia=mal) = 200 ] && grep -q "not valid for fecha_asistencia" $RUN_DIR/page'
check "Create shows the form with the error when saving fails" 'sql "CREATE TRIGGER falla_$tag BEFORE INSERT ON Hoja_de_asistencia WHEN NEW.id_contrato = 0 BEGIN SELECT RAISE(ABORT, '"'"'falla'"'"'); END;" &&
    [ $(post Create id_contrato=0 id_usuario=0 fecha_asistencia=2026-03-04) = 200 ] && grep -q "text-danger\">[^<]" $RUN_DIR/page && grep -q "<select id=\"id_contrato\"" $RUN_DIR/page'
check "Edit changes a field" 'post Edit/$hoja $ids fecha_asistencia=2026-01-02 trabajo_realizado=editado$tag >/dev/null && [ "$(sql "SELECT trabajo_realizado FROM Hoja_de_asistencia WHERE id = :h")" = editado$tag ]'
check "Delete removes the sheet" 'post Delete/$hoja >/dev/null && [ -z "$(sql "SELECT id FROM Hoja_de_asistencia WHERE id = :h")" ]'
check "Create_tecnico stores today" 'post Create_tecnico $ids trabajo_realizado=tec$tag >/dev/null && sql "SELECT fecha_asistencia FROM Hoja_de_asistencia WHERE trabajo_realizado = '"'"'tec'"'"' || :t" | grep -q "^$(date +%F)"'
# PDF
check "the PDF holds what was typed" 'get -o $RUN_DIR/h.pdf --data-urlencode "Empresa=Peña $tag" -d REMOTO=true $H/Generador && pdftotext $RUN_DIR/h.pdf - | grep -q "Empresa: Peña $tag" && pdftotext $RUN_DIR/h.pdf - | grep -q "REMOTO: \[X\]"'

echo "$pass passed, $fail failed"
[ $fail = 0 ]
