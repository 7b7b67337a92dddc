#!/usr/bin/env python3
"""Stand-in for a network camera's HTTP configuration interface, for this machine only: it is not a
camera. It serves /cgi-bin/configManager.cgi on 127.0.0.1 with Basic authorization and holds the
video encoding settings that BriteTro reads and changes.

    python3 camera.py <port> <user> <password>
"""
import base64
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import unquote, urlsplit

port, user, password = int(sys.argv[1]), sys.argv[2], sys.argv[3]
AUTHORIZATION = "Basic " + base64.b64encode(f"{user}:{password}".encode()).decode()

table = {}
for stream, (compression, fps, bit_rate, width, height) in (("MainFormat", ("H.264", 25, 4096, 1920, 1080)),
                                                             ("ExtraFormat", ("H.264", 15, 512, 640, 480))):
    for key, value in (("Compression", compression), ("FPS", fps), ("BitRate", bit_rate), ("Width", width),
                       ("Height", height)):
        table[f"Encode[0].{stream}[0].Video.{key}"] = str(value)


class Camera(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        pairs = [tuple(unquote(part) for part in pair.split("=", 1)) for pair in url.query.split("&") if "=" in pair]
        params = dict(pairs)
        if self.headers.get("Authorization") != AUTHORIZATION:
            return self.answer(401, "Error\r\n")
        if url.path != "/cgi-bin/configManager.cgi":
            return self.answer(404, "Error\r\n")
        if params.get("action") == "getConfig" and params.get("name") == "Encode":
            return self.answer(200, "".join(f"table.{key}={value}\r\n" for key, value in table.items()))
        changes = [(key, value) for key, value in pairs if key != "action"]
        if params.get("action") == "setConfig" and changes and all(key in table for key, _ in changes):
            table.update(changes)
            return self.answer(200, "OK\r\n")
        return self.answer(400, "Error\r\n")

    def answer(self, status, text):
        body = text.encode()
        self.send_response(status)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


HTTPServer(("127.0.0.1", port), Camera).serve_forever()
