-- Valdatia's schema for SQLite; start.sh creates db_draronix.sqlite from it.
CREATE TABLE rol (id INTEGER PRIMARY KEY, nombre TEXT);
CREATE TABLE usuario (id INTEGER PRIMARY KEY, nombre TEXT, correo TEXT NOT NULL, contraseña TEXT NOT NULL, id_rol INTEGER NOT NULL REFERENCES rol (id));
CREATE TABLE trabajador (id INTEGER PRIMARY KEY, nombre TEXT);
CREATE TABLE contrato (id INTEGER PRIMARY KEY, nombre TEXT, Descripción TEXT);
CREATE TABLE empresa (id INTEGER PRIMARY KEY, razon_social TEXT, direccion TEXT, cif TEXT, telefono TEXT, correo TEXT,
    id_contrato INTEGER REFERENCES contrato (id), id_trabajador INTEGER REFERENCES trabajador (id), id_usuario INTEGER REFERENCES usuario (id));
CREATE TABLE Hoja_de_asistencia (id INTEGER PRIMARY KEY, id_empresa INTEGER REFERENCES empresa (id), id_usuario INTEGER NOT NULL REFERENCES usuario (id),
    fecha_asistencia DATETIME NOT NULL, hora_inicio TEXT, hora_fin TEXT, id_contrato INTEGER NOT NULL REFERENCES contrato (id),
    trabajo_realizado TEXT, observaciones_cliente TEXT, id_trabajador INTEGER REFERENCES trabajador (id));
INSERT INTO rol (id, nombre) VALUES (1, 'Administrador'), (2, 'Tecnico'), (3, 'Usuario');
