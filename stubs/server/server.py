#!/usr/bin/env python3
"""Stand-in for the game's web servers (update notice, promo list and images, the leaderboard's
connectivity check). Usage: server.py PORT. Bound to 127.0.0.1; a run reaches it as an HTTP proxy
(http_proxy=http://127.0.0.1:PORT), so the game's fixed host names need no change. Any host: a
request's path is served from this script's folder when such a file is there, any other path gets
an empty 200."""
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

ROOT = os.path.dirname(os.path.abspath(__file__))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = os.path.normpath(os.path.join(ROOT, unquote(urlsplit(self.path).path).lstrip("/")))
        body = b""
        if path.startswith(ROOT + os.sep) and os.path.isfile(path):
            with open(path, "rb") as f:
                body = f.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
