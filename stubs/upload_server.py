#!/usr/bin/env python3
# Stand-in for the program's upload server (DESIGN.md section 2, "Upload server").
# Start:  python3 stubs/upload_server.py [--port 8080] [--root /tmp/nandlite-upload]
# then point the program's server setting at http://127.0.0.1:PORT/NANDLite/ .
# Serves on 127.0.0.1 only, stores what it is sent under ROOT and answers from that:
#   POST .../uploadFile.php?id=ID      -> ROOT/files/ID/<filename>
#   POST .../uploadData.php            -> ROOT/aa/bb/<SHA1>.bin  (filename must be 40 hex + .bin)
#   GET  .../compute.php?file=SHA1.bin -> "SHA1:<sha1 of the stored bytes, uppercase>"
#   GET  .../aa/bb/SHA1.bin            -> the stored chunk
import argparse, email, email.utils, hashlib, os, re, sys, tempfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

OK_TEXT = "OK: Файл отправлен!"          # the client wants IndexOf(...) > 0
CHUNK_RE = re.compile(r"^([0-9A-Fa-f]{40})\.bin$")
ROOT = "/tmp/nandlite-upload"


def safe_name(s):
    """A single, harmless path component, or None."""
    if not s or "/" in s or "\\" in s or "\0" in s or ".." in s:
        return None
    return s


def chunk_path(name):
    """ROOT/aa/bb/HASH.bin for a valid chunk name (hash uppercased), else None."""
    m = CHUNK_RE.match(name or "")
    if not m:
        return None
    h = m.group(1).upper()
    return os.path.join(ROOT, h[0:2], h[2:4], h + ".bin")


def store(path, data):
    """Write atomically, so a reader never sees half a file."""
    os.makedirs(os.path.dirname(path), exist_ok=True)
    fd, tmp = tempfile.mkstemp(dir=os.path.dirname(path), prefix=".up-")
    with os.fdopen(fd, "wb") as f:
        f.write(data)
    os.replace(tmp, path)


def parse_multipart(ctype, body):
    """(filename, bytes) of the first part carrying a filename, else None."""
    m = re.search(r'boundary="?([^";]+)"?', ctype or "")
    if not ctype or not ctype.lower().startswith("multipart/form-data") or not m:
        return None
    delim = b"\r\n--" + m.group(1).encode("latin-1")
    for part in (b"\r\n" + body).split(delim)[1:]:   # each part: headers, blank line, content
        if part.startswith(b"--"):
            break                                   # closing delimiter
        head, sep, content = part.partition(b"\r\n\r\n")
        if not sep:
            continue
        hdr = email.message_from_bytes(head.lstrip(b"\r\n") + b"\r\n\r\n")
        fname = hdr.get_param("filename", header="content-disposition")
        if fname is not None:
            return email.utils.collapse_rfc2231_value(fname), content
    return None


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"               # Expect: 100-continue is answered by the base class

    def reply(self, code, body, ctype="text/plain; charset=utf-8"):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)

    def read_body(self):
        if "chunked" in self.headers.get("Transfer-Encoding", "").lower():
            data = b""
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if size == 0:
                    while self.rfile.readline() not in (b"\r\n", b"\n", b""):
                        pass                        # trailers
                    return data
                data += self.rfile.read(size)
                self.rfile.readline()
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def do_POST(self):
        body = self.read_body()                 # always drain, keeps keep-alive sane
        url = urlsplit(self.path)
        last = unquote(url.path.rsplit("/", 1)[-1])
        if last not in ("uploadFile.php", "uploadData.php"):
            return self.reply(404, "ERR: not found")
        part = parse_multipart(self.headers.get("Content-Type"), body)
        if part is None:
            return self.reply(400, "ERR: no file in request")
        fname, data = part
        if last == "uploadData.php":
            path = chunk_path(fname)
            if path is None:
                return self.reply(400, "ERR: bad chunk name")
        else:
            ident = safe_name(parse_qs(url.query).get("id", [""])[0])
            name = safe_name(fname)
            if ident is None or name is None:
                return self.reply(400, "ERR: bad id or file name")
            path = os.path.join(ROOT, "files", ident, name)
        store(path, data)
        self.reply(200, OK_TEXT)

    def do_GET(self):
        url = urlsplit(self.path)
        parts = [unquote(p) for p in url.path.split("/")]
        if parts[-1] == "compute.php":
            path = chunk_path(parse_qs(url.query).get("file", [""])[0])
            if path is None or not os.path.isfile(path):
                return self.reply(200, "ERR: no file")
            with open(path, "rb") as f:
                return self.reply(200, "SHA1:" + hashlib.sha1(f.read()).hexdigest().upper())
        path = chunk_path(parts[-1])
        if (path and len(parts) >= 3 and parts[-3].upper() == parts[-1][0:2].upper()
                and parts[-2].upper() == parts[-1][2:4].upper() and os.path.isfile(path)):
            with open(path, "rb") as f:
                return self.reply(200, f.read(), "application/octet-stream")
        self.reply(404, "ERR: not found")

    do_HEAD = do_GET

    def log_message(self, fmt, *args):
        sys.stderr.write("upload_server: %s %s\n" % (self.address_string(), fmt % args))


def main():
    global ROOT
    ap = argparse.ArgumentParser(description="Stand-in upload server for NANDLite")
    ap.add_argument("--port", type=int, default=8080)
    ap.add_argument("--root", default=ROOT)
    args = ap.parse_args()
    ROOT = os.path.abspath(args.root)
    os.makedirs(ROOT, exist_ok=True)
    srv = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    srv.daemon_threads = True
    print("ready http://127.0.0.1:%d/" % srv.server_address[1], flush=True)
    try:
        srv.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
