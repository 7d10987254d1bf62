#!/usr/bin/env python3
"""Stand-in for the MyMemory translation service that TranslateClient calls.

A small translation memory on 127.0.0.1: GET /api/get?q=TEXT&langpair=FROM|TO answers the
translation stored for exactly q in that langpair in memory.tsv beside this file (lines
FROM|TO<TAB>source<TAB>translation), or q unchanged when none is stored. The path is also taken
in the absolute form that a client sends to a proxy, so the program reaches this server through
http_proxy=http://127.0.0.1:PORT. Usage: server.py [port] (default 8089).
"""
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit

MEMORY = {}
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "memory.tsv"), encoding="utf-8") as memory:
    for line in memory:
        if line.strip():
            pair, source, translation = line.rstrip("\n").split("\t")
            MEMORY[(pair, source)] = translation


def failure(reason):
    return {"responseData": None, "responseDetails": reason, "responseStatus": 400}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.path != "/api/get":
            self.send_error(404)
            return
        query = parse_qs(url.query)
        q = query.get("q", [""])[0]
        pair = query.get("langpair", [""])[0]
        langs = pair.split("|")
        if not q:
            reply = failure("NO QUERY SPECIFIED")
        elif len(langs) != 2 or not all(langs):
            reply = failure("INVALID LANGUAGE PAIR SPECIFIED: " + pair)
        else:
            reply = {"responseData": {"translatedText": MEMORY.get((pair, q), q)},
                     "responseDetails": "", "responseStatus": 200}
        body = json.dumps(reply, separators=(",", ":")).encode("ascii")
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
