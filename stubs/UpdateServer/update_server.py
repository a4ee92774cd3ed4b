#!/usr/bin/env python3
"""Stand-in for the PMx update server (the address Help > Check for updates reads), for runs
and tests on this machine. Listens on loopback only and answers every GET with the version
text, e.g. "1.9.0".

    python3 stubs/UpdateServer/update_server.py [--port 8765] [--version 1.9.0]

Point the program at it in PMx.exe.config (007_PMx/App.config):
    <add key="PMxVersionAddress" value="http://127.0.0.1:8765/PMxVersion.php" />
"""
import argparse
from http.server import BaseHTTPRequestHandler, HTTPServer


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--port", type=int, default=8765)
    ap.add_argument("--version", default="1.9.0")
    args = ap.parse_args()
    body = args.version.encode("ascii")

    class Handler(BaseHTTPRequestHandler):
        def do_GET(self):
            self.send_response(200)
            self.send_header("Content-Type", "text/plain")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

        def log_message(self, format, *args):
            pass

    HTTPServer(("127.0.0.1", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
