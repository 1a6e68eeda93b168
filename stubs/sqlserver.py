#!/usr/bin/env python3
# Stand-in for SQL Server: speaks only the TDS that SqlClient sends for AreaService (PRELOGIN,
# LOGIN7, RPC with nvarchar parameters) on 127.0.0.1:1433; runs sql/Areas.sql on in-memory SQLite.
import os, re, socketserver, sqlite3, struct

db = sqlite3.connect(":memory:", isolation_level=None, check_same_thread=False)
procs = {}
script = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "sql", "Areas.sql")
for batch in re.split(r"(?im)^\s*GO\s*$", open(script, encoding="utf-8").read()):
    m = re.match(r"\s*CREATE\s+PROCEDURE\s+(\w+).*?\bAS\b(.*)", batch, re.I | re.S)
    if m:
        procs[m.group(1)] = m.group(2)
    elif batch.strip():
        db.execute(batch)


def text(s, width="B"):
    b = s.encode("utf-16-le")
    return struct.pack("<" + width, len(s)) + b


def done(token, status, curcmd, count):
    return struct.pack("<BHHQ", token, status, curcmd, count)


def run(data):
    p = struct.unpack_from("<I", data)[0]  # skip ALL_HEADERS
    n = struct.unpack_from("<H", data, p)[0]
    proc = data[p + 2:p + 2 + 2 * n].decode("utf-16-le")
    p += 2 + 2 * n + 2
    params = {}
    while p < len(data):
        n = data[p]
        name = data[p + 1:p + 1 + 2 * n].decode("utf-16-le")
        p += 1 + 2 * n + 1 + 1 + 2 + 5  # name, status, type 0xE7, max length, collation
        size = struct.unpack_from("<H", data, p)[0]
        value = None if size == 0xFFFF else data[p + 2:p + 2 + size].decode("utf-16-le")
        p += 2 + (0 if value is None else size)
        params[name.lstrip("@")] = value
    try:
        cur = db.execute(procs[proc], params)
        rows = cur.fetchall()
    except Exception as e:
        body = struct.pack("<iBB", 50000, 1, 16) + text(str(e), "H") + text("") + text(proc) + struct.pack("<i", 1)
        return b"\xaa" + struct.pack("<H", len(body)) + body + done(0xFE, 2, 0, 0)
    if cur.description:
        out = b"\x81" + struct.pack("<H", len(cur.description))
        for column in cur.description:
            out += struct.pack("<IHB", 0, 0, 0x38) + text(column[0])
        for row in rows:
            out += b"\xd1" + b"".join(struct.pack("<i", v) for v in row)
        out += done(0xFF, 0x11, 0xC1, len(rows))
    else:
        out = done(0xFF, 0x11, 0xC3, cur.rowcount)
    return out + b"\x79" + struct.pack("<i", 0) + done(0xFE, 0, 0, 0)


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        while True:
            kind, data, last = None, b"", 0
            while not last:
                head = self.rfile.read(8)
                if len(head) < 8:
                    return
                kind, status, length = struct.unpack(">BBH", head[:4])
                last = status & 1
                data += self.rfile.read(length - 8)
            if kind == 0x12:  # PRELOGIN: VERSION 11.0, ENCRYPTION not supported
                out = bytes([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2])
            elif kind == 0x10:  # LOGIN7: LOGINACK, collation ENVCHANGE, DONE
                ack = b"\x01\x74\x00\x00\x04" + text("stub") + b"\x0b\x00\x00\x00"
                out = (b"\xad" + struct.pack("<H", len(ack)) + ack
                       + b"\xe3\x08\x00\x07\x05\x09\x04\xd0\x00\x34\x00" + done(0xFD, 0, 0, 0))
            else:
                out = run(data)
            self.wfile.write(struct.pack(">BBHHBB", 4, 1, len(out) + 8, 0, 1, 0) + out)


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer.daemon_threads = True
socketserver.ThreadingTCPServer(("127.0.0.1", 1433), Handler).serve_forever()
