#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server: speaks the part of TDS 7.4 that Mono's SqlClient uses and runs
each batch for real on SQLite, so every answer is computed from the stored data.

    tds_server.py DATA.sqlite3 db/schema.sql [more.sql ...]

Listens on 127.0.0.1:14331. At start it runs the .sql files given, in order, on the data file.
"""
import re
import socketserver
import sqlite3
import struct
import sys

PORT = 14331
PACKET = 4096

# Token types of a tabular result.
COLMETADATA, ROW, ERROR, LOGINACK, ENVCHANGE, DONE = 0x81, 0xD1, 0xAA, 0xAD, 0xE3, 0xFD
DONE_MORE, DONE_ERROR, DONE_COUNT = 0x01, 0x02, 0x10
INTN, FLTN, NVARCHAR = 0x26, 0x6D, 0xE7
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS

TOP = re.compile(r'^\s*SELECT\s+TOP\s+(\d+)\s+(.*?)\s*$', re.I | re.S)


def to_sqlite(sql):
    """The T-SQL that SQLite does not take: SELECT TOP n ... becomes SELECT ... LIMIT n."""
    m = TOP.match(sql)
    return 'SELECT %s LIMIT %s' % (m.group(2), m.group(1)) if m else sql


def statements(batch):
    """Splits a batch into its statements, with ';' inside literals left alone."""
    out, part = [], ''
    for piece in batch.split(';'):
        part += piece
        if sqlite3.complete_statement(part + ';'):
            if part.strip():
                out.append(part)
            part = ''
        else:
            part += ';'
    if part.strip():
        out.append(part)
    return out


def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def envchange(kind, new, old):
    body = bytes([kind]) + new + old
    return struct.pack('<BH', ENVCHANGE, len(body)) + body


def done(status, count=0):
    return struct.pack('<BHHQ', DONE, status, 0, count)


def column_type(values):
    present = [v for v in values if v is not None]
    if present and all(isinstance(v, int) for v in present):
        return INTN
    if present and all(isinstance(v, (int, float)) for v in present):
        return FLTN
    return NVARCHAR


def result_set(description, rows):
    types = [column_type([r[i] for r in rows]) for i in range(len(description))]
    out = struct.pack('<BH', COLMETADATA, len(types))
    for (name, *_), t in zip(description, types):
        out += struct.pack('<IHB', 0, 0x0001, t)  # user type, nullable, type
        out += struct.pack('<H', 8000) + COLLATION if t == NVARCHAR else bytes([8])
        out += b_varchar(name)
    for r in rows:
        out += bytes([ROW])
        for v, t in zip(r, types):
            if t == NVARCHAR:
                data = None if v is None else str(v).encode('utf-16-le')
                out += b'\xff\xff' if data is None else struct.pack('<H', len(data)) + data
            elif v is None:
                out += b'\x00'
            else:
                out += b'\x08' + struct.pack('<q' if t == INTN else '<d', v)
    return out


def error(message):
    body = struct.pack('<iBB', 50000, 1, 16) + us_varchar(message) + b_varchar('tds_server') + b_varchar('')
    body += struct.pack('<i', 1)
    return struct.pack('<BH', ERROR, len(body)) + body


class Session(socketserver.BaseRequestHandler):
    def setup(self):
        self.db = sqlite3.connect(self.server.data, isolation_level=None)
        self.tran = 0

    def finish(self):
        self.db.close()

    def read_message(self):
        kind, payload, status = None, b'', 0
        while not status & 0x01:
            head = self.recv(8)
            if len(head) < 8:
                return None, None, 0
            kind, status, length = struct.unpack('>BBH', head[:4])
            payload += self.recv(length - 8)
        return kind, payload, status

    def recv(self, n):
        data = b''
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                return b''
            data += chunk
        return data

    def send(self, payload):
        chunks = [payload[i:i + PACKET - 8] for i in range(0, len(payload), PACKET - 8)] or [b'']
        for i, chunk in enumerate(chunks):
            last = 1 if i == len(chunks) - 1 else 0
            self.request.sendall(struct.pack('>BBHHBB', 0x04, last, len(chunk) + 8, 0, i + 1, 0) + chunk)

    def handle(self):
        while True:
            kind, payload, status = self.read_message()
            if kind is None:
                return
            if status & 0x08 and self.db.in_transaction:  # a pooled connection is reset
                self.db.rollback()
            if kind == 0x12:
                self.send(self.prelogin())
            elif kind == 0x10:
                self.send(envchange(1, b_varchar('ELNONIA'), b_varchar('master'))
                          + self.loginack() + done(0))
            elif kind == 0x01:
                headers = struct.unpack('<I', payload[:4])[0]
                self.send(self.batch(payload[headers:].decode('utf-16-le')))
            elif kind == 0x0E:
                headers = struct.unpack('<I', payload[:4])[0]
                self.send(self.transaction(struct.unpack('<H', payload[headers:headers + 2])[0]))

    @staticmethod
    def prelogin():
        options = [(0x00, bytes([14, 0, 0, 0, 0, 0])),  # version
                   (0x01, b'\x02'),  # encryption not supported
                   (0x02, b'\x00'),  # instance
                   (0x03, b'\x00\x00\x00\x00'),  # thread id
                   (0x04, b'\x00')]  # no MARS
        offset, head, body = 5 * len(options) + 1, b'', b''
        for token, data in options:
            head += struct.pack('>BHH', token, offset + len(body), len(data))
            body += data
        return head + b'\xff' + body

    @staticmethod
    def loginack():
        body = b'\x01' + bytes([0x74, 0x00, 0x00, 0x04]) + b_varchar('tds_server') + bytes([14, 0, 0, 0])
        return struct.pack('<BH', LOGINACK, len(body)) + body

    def batch(self, text):
        out = b''
        parts = statements(text)
        for i, sql in enumerate(parts):
            more = DONE_MORE if i < len(parts) - 1 else 0
            try:
                cur = self.db.execute(to_sqlite(sql))
                if cur.description is not None:
                    rows = cur.fetchall()
                    out += result_set(cur.description, rows) + done(more | DONE_COUNT, len(rows))
                else:
                    out += done(more | DONE_COUNT, max(cur.rowcount, 0))
            except sqlite3.Error as e:
                return out + error(str(e)) + done(DONE_ERROR)
        return out or done(0)

    def transaction(self, request):
        descriptor = struct.pack('<Q', self.tran)
        if request == 5:
            self.db.execute('BEGIN')
            self.tran += 1
            change = envchange(8, b'\x08' + struct.pack('<Q', self.tran), b'\x00')
        elif request in (7, 8):
            self.db.execute('COMMIT' if request == 7 else 'ROLLBACK')
            change = envchange(9 if request == 7 else 10, b'\x00', b'\x08' + descriptor)
        else:
            return error('transaction request %d is not supported' % request) + done(DONE_ERROR)
        return change + done(0)


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    data, scripts = sys.argv[1], sys.argv[2:]
    db = sqlite3.connect(data, isolation_level=None)
    for path in scripts:
        with open(path, encoding='utf-8') as f:
            for sql in statements(f.read()):
                db.execute(re.sub(r'\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)', '', to_sqlite(sql), flags=re.I))
    db.close()
    server = Server(('127.0.0.1', PORT), Session)
    server.data = data
    server.serve_forever()


if __name__ == '__main__':
    main()
